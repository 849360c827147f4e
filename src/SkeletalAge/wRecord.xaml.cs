using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using MessageBox = System.Windows.MessageBox;

namespace SkeletalAge
{
    /// <summary>
    /// Interaction logic for wRecord.xaml
    /// </summary>
    public partial class wRecord : Window
    {
        /// <summary>
        /// Setting false makes the name read-only, because a saved record's file is named after it;
        /// setting true never clears that flag.
        /// </summary>
        public bool NewRecord { 
            set {
                newRecord = value;
                if (!value)
                {
                    txtName.IsReadOnly = true;
                }
            }
            get { 
                return newRecord; 
            } 
        }
        bool newRecord;
        public Cephalogram Ceph;
        public string FilePath;
        public wRecord()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Ceph must be set before the window loads.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Update UI from current Ceph
            if (null != Ceph.RecordName)
            {
                txtName.Text = Ceph.RecordName;
                // A named record with no file path still counts as new and goes through the folder
                // dialog.
                NewRecord = null == FilePath; // If we are editing an existing record don't save it to new location
            }
            else
            {
                NewRecord = true;
            }
            if (null != Ceph.Notes)
            {
                txtNotes.Text = Ceph.Notes;
            }
        }
        private void bSave_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only names are rejected as well as empty ones.
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("Please give the person name for this record");
                return;
            }
            // Save Ceph with updated notes and Name
            Ceph.RecordName = txtName.Text.Trim();
            Ceph.Notes = txtNotes.Text;
            if (NewRecord) // ie Open a folder dialog box and ask user to save the record to file system
            {
                FolderBrowserDialog fb = new FolderBrowserDialog();
                // Cancelling the dialog writes nothing and keeps the window open.
                if(fb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Folder C:\Recs and name " Case1 " give C:\Recs\Case1.SAGE.
                    string FilePath = fb.SelectedPath + Path.DirectorySeparatorChar + txtName.Text.Trim() + ".SAGE";
                    // An existing file is never overwritten; the window stays open so another name
                    // or folder can be chosen.
                    if (File.Exists(FilePath))
                    {
                        MessageBox.Show("A record with this name already exists", "Choose a different name or different location");
                        return;
                    }
                    try
                    {
                        // Serializing into memory first means a serialization failure leaves no
                        // partly written file.
                        MemoryStream ms = new MemoryStream();
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        bf.Serialize(ms, Ceph);
                        File.WriteAllBytes(FilePath, ms.ToArray());
                        // FilePath is set only after the write succeeds, so it keeps its previous
                        // value if saving fails or is cancelled.
                        this.FilePath = FilePath;
                        this.Close();
                    }
                    catch
                    {
                        MessageBox.Show("Error encountered while Saving the file \nMake sure the location is proper and \nfile name has legal characters", "Cannot Save The File");
                    }
                }

            }
            else // simply update the values in the file
            {
                // save the latest changes to the file and close the window; the file is written
                // only once the whole record is serialized
                try
                {
                    MemoryStream ms = new MemoryStream();
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Serialize(ms, Ceph);
                    // Replaces the whole file at FilePath with the current record.
                    File.WriteAllBytes(FilePath, ms.ToArray());
                    this.Close();
                }
                catch
                {
                    MessageBox.Show("Error encountered while Saving the file", "Cannot Save The File");
                }
            }
        }
    }
}
