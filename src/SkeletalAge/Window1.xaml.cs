/*
 * Main window of a WPF tool for placing marks on the third and fourth cervical vertebrae, shown
 * either over an image or over a record flagged OnScreen, and for reporting an age computed from
 * their ratios. When the window loads, StartApplication registers the New, New Screen, Open and
 * Help commands. Each of the new and open paths closes any current record, fills Ceph, then calls
 * ProcessRecordInstantiation, which adds Save, Save As and Close, chooses the element that hosts
 * the adorner layer, draws the marks and reports the age. Clicks on the adorner layer start or
 * stop dragging one mark, kept in the CurrentVA, CurrentV or CurrentOMA fields, and mouse moves
 * shift it. Stopping a drag recomputes the age from Ceph.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;

namespace SkeletalAge
{
    /// <summary>
    /// Serializable point with two freely settable double coordinates, so instances can be written
    /// out with a binary formatter.
    /// </summary>
    [Serializable]
    public class LMPoint
    {
        /// <summary>
        /// Backing fields for X and Y; they have no range checks and default to 0.
        /// </summary>
        private double x,y;

        public double X { get { return x; }  set { x = value; } }
        public double Y { get { return y; }  set { y = value; } }
	/// <summary>
	/// Sets the coordinates through the properties, so an LMPoint is fully set from construction.
	/// </summary>
	public LMPoint(double x, double y)
	{
		X = x;
		Y = y;
	}    
    }
    /// <summary>
    /// Interaction logic for wmain.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        //---------Ceph File Path-------------//
        private String RecordFilePath;

        //---------For Zoom and Rotate of the Image------------//
        CommandBinding ZoomInCommandBinding;
        CommandBinding ZoomOutCommandBinding;
        CommandBinding RotateLeft90CommandBinding;
        CommandBinding RotateLeft1CommandBinding;
        CommandBinding RotateRight90CommandBinding;
        CommandBinding RotateRight1CommandBinding;
        CommandBinding SaveCommandBinding;
        CommandBinding SaveAsCommandBinding;
        CommandBinding NewRecordCommandBinding;
        CommandBinding NewScreenRecordCommandBinding;
        CommandBinding OpenRecordCommandBinding;
        CommandBinding HelpCommandBinding;
        CommandBinding CloseCommandBinding;

        //------------Records---------//
        public Cephalogram Ceph = null;
        /// <summary>
        /// Current view transform, which holds a rotation followed by a uniform scale; RefreshImage
        /// replaces all three fields each time it runs.
        /// </summary>
        TransformGroup group;
        RotateTransform rotate;
        ScaleTransform scale;

        //------------the Tracing Layer--------//
        AdornerLayer TracingLayer;
        /// <summary>
        /// Element the tracing adorners are attached to: the scroll box for OnScreen records and
        /// ViewedPhoto for image records, so GetPosition calls and adorner lookups must use this
        /// same element.
        /// </summary>
        UIElement TracingLayerParent;

        //------------for drag and drop -------//
        Point CurrentVPosition;
        /// <summary>
        /// Zoom factor and angle in degrees that RefreshImage turns into the transform; they are
        /// not reset when a record is closed.
        /// </summary>
        private double scaleAmount = 1;
        private double rotateAmount = 0;
        /// <summary>
        /// Accepts only values strictly between 0.5 and 5 and ignores the rest, so zooming stops at
        /// the limits. For example, from 1.0 a zoom-in sets 1.1 and refreshes, while 5.2 would
        /// leave the factor and the view unchanged.
        /// </summary>
        private double ScaleAmount 
        {
            get { return this.scaleAmount; }
            set
            {
                if (value > 0.5 && value < 5)
                {
                    this.scaleAmount = value;
                    this.RefreshImage();
                }
            }
        }
        /// <summary>
        /// The setter adds the given value to the current angle rather than replacing it, except
        /// for exactly 361 or -361, which reset the angle to 0. For example, at 30 degrees,
        /// assigning 10 gives 40. The rotate command handlers below change the field directly and
        /// do not go through this property.
        /// </summary>
        private double RotateAmount
        {
            get { return this.rotateAmount; }
            set
            {
                if (value == 361)
                {
                    this.rotateAmount = 0;
                    this.RefreshImage();
                }
                else if(value == -361)
                {
                    this.rotateAmount = 0;
                    this.RefreshImage();
                }
                else
                {
                    this.rotateAmount += value;
                    this.RefreshImage();
                }
            }
        }
        /// <summary>
        /// Marks being dragged, at most one of each kind: a single vertebra point, a whole
        /// vertebra, or an orientation mark. A non-null field whose IsTurnedOn is true means that
        /// drag is active.
        /// </summary>
        VertebralPointAdorner CurrentVA = null;
        VertebralAdorner CurrentV = null;
        OrientationMarkAdorner CurrentOMA = null;



        /// <summary>
        /// Command bindings are set up later, in wMain_Loaded, not here.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the commands that do not depend on an open record. The record-dependent
        /// bindings are added by ProcessRecordInstantiation and AddZoomRotateCommands and removed
        /// by RemoveExtendedBindings.
        /// </summary>
        private void StartApplication()
        {
            // New Record Command
            NewRecordCommandBinding = new CommandBinding(MyAppCommands.NewRecordCommand);
            NewRecordCommandBinding.Executed += new ExecutedRoutedEventHandler(NewRecordCommandBinding_Executed);
            this.CommandBindings.Add(NewRecordCommandBinding);

            // New Screen Record Command
            NewScreenRecordCommandBinding = new CommandBinding(MyAppCommands.NewScreenRecordCommand);
            NewScreenRecordCommandBinding.Executed += new ExecutedRoutedEventHandler(NewScreenRecordCommandBinding_Executed);
            this.CommandBindings.Add(NewScreenRecordCommandBinding);

            // Open Record Command
            OpenRecordCommandBinding = new CommandBinding(MyAppCommands.OpenRecordCommand);
            OpenRecordCommandBinding.Executed += new ExecutedRoutedEventHandler(OpenRecordCommandBinding_Executed);
            this.CommandBindings.Add(OpenRecordCommandBinding);

            // Help Command
            HelpCommandBinding = new CommandBinding(MyAppCommands.HelpCommand);
            HelpCommandBinding.Executed += new ExecutedRoutedEventHandler(HelpCommandBinding_Executed);
            this.CommandBindings.Add(HelpCommandBinding);

            // Builds identity transforms in the fields without assigning them to ViewedPhoto; the
            // view changes only when RefreshImage runs.
            ResetTransformations();
        }

        /// <summary>
        /// Starts a record with no image: OnScreen is set before ProcessRecordInstantiation so the
        /// tracing layer goes on the scroll box and no orientation marks or zoom and rotate
        /// commands are added. RecordFilePath is cleared so the first Save asks for a location.
        /// </summary>
        private void NewScreenRecordCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Close the record if a record is opened already
            if(this.Ceph != null)
                CloseRecord();
            this.Ceph = new Cephalogram();
            this.RecordFilePath = null;
            this.Ceph.OnScreen = true;
            this.ProcessRecordInstantiation();
        }

        /// <summary>
        /// Shows the help window modally, blocking this window until it closes.
        /// </summary>
        private void HelpCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            wHelp w = new wHelp();
            w.ShowDialog();
        }

        /// <summary>
        /// Recreates the group with a 0 degree rotation and a scale of 1 in both directions.
        /// </summary>
        private void ResetTransformations()
        {
            group = new TransformGroup();
            rotate = new RotateTransform(0);
            scale = new ScaleTransform(1, 1);
            group.Children.Add(rotate);
            group.Children.Add(scale);
        }

        /// <summary>
        /// Builds a new transform group from the current angle and factor and assigns it as a
        /// LayoutTransform, so layout, including the scroll box extent, is recomputed for the
        /// rotated and scaled image.
        /// </summary>
        private void RefreshImage()
        {
            group = new TransformGroup();
            rotate = new RotateTransform(this.rotateAmount);
            scale = new ScaleTransform(this.scaleAmount, this.scaleAmount);
            group.Children.Add(rotate);
            group.Children.Add(scale);
            ViewedPhoto.LayoutTransform = group;
        }

        /// <summary>
        /// Loads a saved record. Nothing changes if the dialog is cancelled. After confirmation the
        /// current record is closed first, so its adorners and bindings are gone before the new one
        /// is drawn.
        /// </summary>
        private void OpenRecordCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Title = "Choose a Record to open";
            dlg.Filter = "SkeletalAge files (*.SAGE)|*.SAGE";

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (this.Ceph != null)
                    this.CloseRecord();
                this.Ceph = new Cephalogram();
                this.RecordFilePath = dlg.FileName;

                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bfm
                    = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Deserialization goes through CephalogramBinder, which decides which types the
                // stream may resolve to.
                bfm.Binder = new CephalogramBinder();

                using (Stream SageStream
                    = new FileStream(RecordFilePath,
                        FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // On any read failure the message is shown and the method returns, leaving
                    // Ceph as the empty Cephalogram created above and RecordFilePath set to the
                    // chosen file. In that case no Save or Close bindings are added and nothing is
                    // drawn.
                    try
                    {
                        this.Ceph = (Cephalogram)bfm.Deserialize(SageStream);
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Error encountered while opening the file", "Cannot Open The File");
                        return;
                    }
                }

                // Only image records get the zoom and rotate bindings; OnScreen records have no
                // image to transform.
                if (!this.Ceph.OnScreen)
                {
                    // Add Commands for Image Transformation
                    this.AddZoomRotateCommands();
                }
                this.ProcessRecordInstantiation();
            }
        }

        /// <summary>
        /// Creates an image record from any file the user picks; there is no filter, so the file
        /// must decode as a bitmap or BitmapImage throws.
        /// </summary>
        private void NewRecordCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Title = "Choose a Digital Image File to use";
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (this.Ceph != null)
                    this.CloseRecord();
                this.Ceph = new Cephalogram();
                this.Ceph.OnScreen = false;
                this.RecordFilePath = null;
                ViewedPhoto.Source = new BitmapImage(new Uri(dlg.FileName));
                // The decoded image is stored as bytes in the record, so it is saved with it.
                // ProcessRecordInstantiation later reloads ViewedPhoto from these bytes, the same
                // path used for opened records.
                this.Ceph.CephImage = ImageBlob.BitmapSourceToByteArray((BitmapSource)ViewedPhoto.Source);

                // Add Commands for Image Transformation
                this.AddZoomRotateCommands();
                
                this.TracingLayerParent = ViewedPhoto;
                this.ProcessRecordInstantiation();
            }

        }

        /// <summary>
        /// Adds bindings for two zoom and four rotate commands. Each call creates new binding
        /// objects and overwrites the fields, which RemoveExtendedBindings uses later to take them
        /// off.
        /// </summary>
        private void AddZoomRotateCommands()
        {
            // Zoom -in Command
            ZoomInCommandBinding = new CommandBinding(MyAppCommands.ZoomInCommand);
            ZoomInCommandBinding.Executed += new ExecutedRoutedEventHandler(ZoomInCommandBinding_Executed);
            this.CommandBindings.Add(ZoomInCommandBinding);

            // Zoom -out Command
            ZoomOutCommandBinding = new CommandBinding(MyAppCommands.ZoomOutCommand);
            ZoomOutCommandBinding.Executed += new ExecutedRoutedEventHandler(ZoomOutCommandBinding_Executed);
            this.CommandBindings.Add(ZoomOutCommandBinding);

            // Rotate Left1 Command
            RotateLeft1CommandBinding = new CommandBinding(MyAppCommands.RotateLeft1Command);
            RotateLeft1CommandBinding.Executed += new ExecutedRoutedEventHandler(RotateLeft1CommandBinding_Executed);
            this.CommandBindings.Add(RotateLeft1CommandBinding);

            // Rotate Left90 Command
            RotateLeft90CommandBinding = new CommandBinding(MyAppCommands.RotateLeft90Command);
            RotateLeft90CommandBinding.Executed += new ExecutedRoutedEventHandler(RotateLeft90CommandBinding_Executed);
            this.CommandBindings.Add(RotateLeft90CommandBinding);

            // Rotate Right1 Command
            RotateRight1CommandBinding = new CommandBinding(MyAppCommands.RotateRight1Command);
            RotateRight1CommandBinding.Executed += new ExecutedRoutedEventHandler(RotateRight1CommandBinding_Executed);
            this.CommandBindings.Add(RotateRight1CommandBinding);

            // Rotate Right90 Command
            RotateRight90CommandBinding = new CommandBinding(MyAppCommands.RotateRight90Command);
            RotateRight90CommandBinding.Executed += new ExecutedRoutedEventHandler(RotateRight90CommandBinding_Executed);
            this.CommandBindings.Add(RotateRight90CommandBinding);

        }

        /// <summary>
        /// Common step after Ceph is set up; Ceph must not be null here. It adds Save, Save As and
        /// Close, attaches the mouse handlers to the adorner layer of the chosen parent, then draws
        /// all marks and updates the status line.
        /// </summary>
        private void ProcessRecordInstantiation()
        {
            // SAVE Command
            this.SaveCommandBinding = new CommandBinding(MyAppCommands.SaveCommand);
            this.SaveCommandBinding.Executed += new ExecutedRoutedEventHandler(SaveCommandBinding_Executed);
            this.CommandBindings.Add(SaveCommandBinding);

            // SAVE AS Command
            this.SaveAsCommandBinding = new CommandBinding(MyAppCommands.SaveAsCommand);
            this.SaveAsCommandBinding.Executed += new ExecutedRoutedEventHandler(SaveAsCommandBinding_Executed);
            this.CommandBindings.Add(SaveAsCommandBinding);

            // CLOSE Command
            this.CloseCommandBinding = new CommandBinding(MyAppCommands.CloseCommand);
            this.CloseCommandBinding.Executed += new ExecutedRoutedEventHandler(CloseCommandBinding_Executed);
            this.CommandBindings.Add(CloseCommandBinding);

            // For OnScreen records the marks sit on the scroll box with no image. Otherwise the
            // image is decoded from Ceph.CephImage, so the stored bytes are what is shown.
            if (this.Ceph.OnScreen)

                this.TracingLayerParent = this.ViewedPhotoScrollBox;
            else
            {
                ViewedPhoto.Source = ImageBlob.ByteArrayToImageSource(this.Ceph.CephImage);
                this.TracingLayerParent = ViewedPhoto;
            }
            
            // Tracing Layer
            TracingLayer = AdornerLayer.GetAdornerLayer(this.TracingLayerParent);

            // These handlers are removed in CloseRecord; without that, each new record would add
            // another pair to the same layer.
            TracingLayer.MouseMove += new System.Windows.Input.MouseEventHandler(TracingLayer_MouseMove);
            TracingLayer.MouseDown += new MouseButtonEventHandler(TracingLayer_MouseDown);

            //--------------------Draw the entire thing on the screen-----------------------//
            if (!this.Ceph.OnScreen)
                this.DrawOrientationMarks();
            this.DrawVertebrae();
            TracingLayer.Update();
            // Shows the age at once for an opened record whose marks are already placed.
            this.CalculateAndReport();
        }

        private void CloseCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.CloseRecord();
        }

        private void SaveAsCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.SaveRecord(true);
        }

        private void SaveCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.SaveRecord(false);
        }

        /// <summary>
        /// Hands the record to the wRecord dialog, which does the saving. For Save As the record
        /// name is cleared and no path is passed, so the dialog starts blank. For Save an existing
        /// path is reused. Whatever path the dialog leaves becomes RecordFilePath.
        /// </summary>
        private void SaveRecord(Boolean SaveAs)
        {
            wRecord wR = new wRecord();
            if (SaveAs)
            {
                Ceph.RecordName = null;
            }
            else if (RecordFilePath != null)
                wR.FilePath = RecordFilePath;
            wR.Ceph = Ceph;
            wR.ShowDialog();
            RecordFilePath = wR.FilePath;
        }

        /// <summary>
        /// Removes every binding added per record, but not those from StartApplication. For
        /// OnScreen records the zoom and rotate fields may be null or hold bindings from an earlier
        /// record, so CloseRecord calls this inside a try block.
        /// </summary>
        private void RemoveExtendedBindings()
        {
            this.CommandBindings.Remove(this.ZoomInCommandBinding);
            this.CommandBindings.Remove(this.ZoomOutCommandBinding);
            this.CommandBindings.Remove(this.RotateLeft90CommandBinding);
            this.CommandBindings.Remove(this.RotateLeft1CommandBinding);
            this.CommandBindings.Remove(this.RotateRight90CommandBinding);
            this.CommandBindings.Remove(this.RotateRight1CommandBinding);
            this.CommandBindings.Remove(this.SaveAsCommandBinding);
            this.CommandBindings.Remove(this.SaveCommandBinding);
            this.CommandBindings.Remove(this.CloseCommandBinding);
        }

        /// <summary>
        /// Runs only when both vertebrae exist; otherwise the status line keeps its last text. The
        /// age is -0.2 + 6.2 × C3.AHAPRatio + 5.9 × C4.AHAPRatio + 4.74 × C4.AHPHRatio, rounded to
        /// one decimal. For example, if all three ratios are 1, the result is -0.2 + 6.2 + 5.9 +
        /// 4.74 = 16.64, shown as 16.6 Years.
        /// </summary>
        private void CalculateAndReport()
        {
            if (Ceph != null && Ceph.C3 != null && Ceph.C4 != null)
            {
                double c3AHAPTerm = 6.2 * Ceph.C3.AHAPRatio;
                double c4AHAPTerm = 5.9 * Ceph.C4.AHAPRatio;
                double c4AHPHTerm = 4.74 * Ceph.C4.AHPHRatio;
                double age = -0.2 + c3AHAPTerm + c4AHAPTerm + c4AHPHTerm;
                StatusMessage.Content = "Skeletal Age = " + Math.Round(age, 1).ToString() + " Years";
            }
        }

        /// <summary>
        /// Adds, for C3 and then C4, six point adorners (AI, AS, PI, PS, AM, PM), each dragged on
        /// its own, plus one adorner for the whole vertebra. The Text strings name each mark and,
        /// for whole vertebrae, tell the user how to move them.
        /// </summary>
        private void DrawVertebrae()
        {

            VertebralPointAdorner vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.AI);
            vA.Text = "C3 : Antero-Inferior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.AS);
            vA.Text = "C3 : Antero-Superior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.PI);
            vA.Text = "C3 : Postero-Inferior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.PS);
            vA.Text = "C3 : Postero-Superior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.AM);
            vA.Text = "C3 : Antero-Mid";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C3.PM);
            vA.Text = "C3 : Postero-Mid";
            TracingLayer.Add(vA);


            // The whole-vertebra adorner shares the same Vertebra object as the point adorners, so
            // moving it in HandleMouseMoveForDragging moves all six points at once.
            VertebralAdorner vV = new VertebralAdorner(TracingLayerParent, Ceph.C3);
            vV.Text = "3rd Cervical Vertebra. \nTo Start Moving this Mark : Hold LeftControl and Click.\nTo Stop Moving : Click Again";
            TracingLayer.Add(vV);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.AI);
            vA.Text = "C4 : Antero-Inferior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.AS);
            vA.Text = "C4 : Antero-Superior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.PI);
            vA.Text = "C4 : Postero-Inferior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.PS);
            vA.Text = "C4 : Postero-Superior";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.AM);
            vA.Text = "C4 : Antero-Mid";
            TracingLayer.Add(vA);

            vA = new VertebralPointAdorner(TracingLayerParent, Ceph.C4.PM);
            vA.Text = "C4 : Postero-Mid";
            TracingLayer.Add(vA);

            vV = new VertebralAdorner(TracingLayerParent, Ceph.C4);
            vV.Text = "4th Cervical Vertebra. \nTo Start Moving this Mark : Hold LeftControl and Click.\nTo Stop Moving : Click Again";
           
            TracingLayer.Add(vV);
        }

        /// <summary>
        /// Adds one adorner for each of the record's four corner marks, TL, TR, BL and BR; dragging
        /// them needs LeftShift, as TracingLayer_MouseDown checks.
        /// </summary>
        private void DrawOrientationMarks()
        {

            OrientationMarkAdorner OMA = new OrientationMarkAdorner(TracingLayerParent, this.Ceph.TL);
            OMA.Text = "Top-Left Orientation Mark. \nTo Start Moving this Mark : Hold LeftShift and Click.\nTo Stop Moving : Click Again";
            TracingLayer.Add(OMA);

            OMA = new OrientationMarkAdorner(TracingLayerParent, this.Ceph.TR);
            OMA.Text = "Top-Right Orientation Mark. \nTo Start Moving this Mark : Hold LeftShift and Click.\nTo Stop Moving : Click Again";
            TracingLayer.Add(OMA);

            OMA = new OrientationMarkAdorner(TracingLayerParent, this.Ceph.BL);
            OMA.Text = "Bottom-Left Orientation Mark. \nTo Start Moving this Mark : Hold LeftShift and Click.\nTo Stop Moving : Click Again";
            TracingLayer.Add(OMA);

            OMA = new OrientationMarkAdorner(TracingLayerParent, this.Ceph.BR);
            OMA.Text = "Bottom-Right Orientation Mark. \nTo Start Moving this Mark : Hold LeftShift and Click.\nTo Stop Moving : Click Again";
            TracingLayer.Add(OMA);
        }

        #region Zoom and Rotate Commands

        /// <summary>
        /// Goes through ScaleAmount, so a step that would reach 0.5 or 5 or go past them is
        /// ignored.
        /// </summary>
        private void ZoomInCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.ScaleAmount = scaleAmount + .1;
        }

        private void ZoomOutCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.ScaleAmount = scaleAmount - .1;

        }

        /// <summary>
        /// Rotate handlers change the field directly and refresh, without the property's 361
        /// handling. The angle is not wrapped: four right-90 steps give 360, which looks the same
        /// as 0.
        /// </summary>
        private void RotateRight90CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            rotateAmount += 90;
            RefreshImage();
        }

        private void RotateRight1CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            rotateAmount++;
            RefreshImage();
        }

        private void RotateLeft90CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            rotateAmount += -90;
            RefreshImage();
        }

        private void RotateLeft1CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            rotateAmount += -1;
            RefreshImage();
        }


        #endregion

        /// <summary>
        /// Handles moves reported by the image or the scroll box, so a drag keeps going when the
        /// pointer leaves the adorner. Only the first active drag, checked in the order point,
        /// vertebra, orientation mark, is moved.
        /// </summary>
        private void HandleMouseMoveForDragging(System.Windows.Input.MouseEventArgs e)
        {
            if (CurrentVA != null && CurrentVA.IsTurnedOn)
            {
                // Code to move the dragged stuff
                Point p = e.GetPosition(TracingLayerParent);

                // A point mark jumps straight to the pointer, in coordinates of
                // TracingLayerParent.
                CurrentVA.Origin.X = p.X;
                CurrentVA.Origin.Y = p.Y;

                TracingLayer.Update();

            }
            else if (CurrentV != null && CurrentV.IsTurnedOn)
            {
                // Code to move the dragged stuff
                Point p = e.GetPosition(TracingLayerParent);

                // A whole vertebra moves by the change since the last event, not to an absolute
                // spot. For example, with the last position at (100,50) and the pointer at
                // (103,48), every point shifts by (3,-2).
                double dX = p.X - CurrentVPosition.X;
                double dY = p.Y - CurrentVPosition.Y;

                CurrentV.V.AI.X += dX;
                CurrentV.V.AI.Y += dY;

                CurrentV.V.AS.X += dX;
                CurrentV.V.AS.Y += dY;

                CurrentV.V.PI.X += dX;
                CurrentV.V.PI.Y += dY;

                CurrentV.V.PS.X += dX;
                CurrentV.V.PS.Y += dY;

                CurrentV.V.AM.X += dX;
                CurrentV.V.AM.Y += dY;

                CurrentV.V.PM.X += dX;
                CurrentV.V.PM.Y += dY;
                
                // The reference point is updated after each move so the next delta is counted from
                // here; otherwise the shifts would add up and the vertebra would run away from the
                // pointer.
                CurrentVPosition = p;

                TracingLayer.Update();
            }
            // Orientation Mark Adorner
            else if (CurrentOMA != null && CurrentOMA.IsTurnedOn)
            {
                // Code to move the dragged stuff
                Point p = e.GetPosition(TracingLayerParent);

                CurrentOMA.Origin.X = p.X;
                CurrentOMA.Origin.Y = p.Y;

                TracingLayer.Update();

            }
        }

        /// <summary>
        /// A click on the image or scroll box ends every active drag, not only the first, and then
        /// recomputes the age from the new positions.
        /// </summary>
        private void HandleMouseDownForStoppingDragging(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Code to stop the dragging
            if (CurrentVA != null && CurrentVA.IsTurnedOn)
            {
                CurrentVA.IsTurnedOn = false;
                CurrentVA = null;
                TracingLayer.Update();
            }

            if (CurrentV != null && CurrentV.IsTurnedOn)
            {
                CurrentV.IsTurnedOn = false;
                CurrentV = null;
                TracingLayer.Update();
            }

            if (CurrentOMA != null && CurrentOMA.IsTurnedOn)
            {
                CurrentOMA.IsTurnedOn = false;
                CurrentOMA = null;
                TracingLayer.Update();
            }

            this.CalculateAndReport();
        }

        /// <summary>
        /// Clears the record and the view. Ceph is set to null first, handlers are removed so old
        /// marks do not react, all adorners on the parent are removed, the image source is replaced
        /// and the per-record bindings are dropped. Errors from adorner removal and from binding
        /// removal are swallowed so closing always reaches the status reset.
        /// </summary>
        private void CloseRecord()
        {
            this.Ceph = null;

            if (this.TracingLayer != null)
            {
                // A new delegate for the same method on the same instance equals the one added, so
                // this removal detaches the original handler.
                TracingLayer.MouseMove -= new System.Windows.Input.MouseEventHandler(TracingLayer_MouseMove);
                TracingLayer.MouseDown -= new MouseButtonEventHandler(TracingLayer_MouseDown);
                try
                {
                    Adorner[] Adorners = TracingLayer.GetAdorners(this.TracingLayerParent);
                    for (int i = 0; i < Adorners.Length; i++)
                    {
                        TracingLayer.Remove(Adorners[i]);
                    }
                }
                catch
                { }
               
            }
            if (this.ViewedPhoto != null)
                ViewedPhoto.Source = new BitmapImage(new Uri(@"", UriKind.Relative));
            try
            {
                RemoveExtendedBindings();
            }
            catch
            { }
            StatusMessage.Content = "Skeletal Age : Not Available";
        }

        /// <summary>
        /// A click on the adorner layer: the age is recomputed first, from positions before this
        /// click takes effect. A click that ends an active point or vertebra drag stops there;
        /// otherwise the clicked adorner's type decides what happens.
        /// </summary>
        private void TracingLayer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.CalculateAndReport();
            // Code to stop the dragging
            if (CurrentVA != null && CurrentVA.IsTurnedOn)
            {
                CurrentVA.IsTurnedOn = false;
                CurrentVA = null;
                TracingLayer.Update();
                return;
            }

            if (CurrentV != null && CurrentV.IsTurnedOn)
            {
                CurrentV.IsTurnedOn = false;
                CurrentV = null;
                TracingLayer.Update();
                return;
            }


            // Matches the exact runtime type name of the event source, so only these three adorner
            // types react; clicks on anything else fall through with no effect.
            string s = e.Source.GetType().ToString();

            switch (s)
            {
                // A point mark needs no modifier key; the same click on an active point drag turns
                // it off.
                case "SkeletalAge.VertebralPointAdorner" :
                    if (this.CurrentVA == null || !CurrentVA.IsTurnedOn)
                    {
                        CurrentVA = (VertebralPointAdorner)e.Source;
                        CurrentVA.IsTurnedOn = true;
                        TracingLayer.Update();
                    }
                    else
                    {
                        CurrentVA.IsTurnedOn = false;
                        CurrentVA = null;
                        TracingLayer.Update();
                    }
                    break;
                case "SkeletalAge.VertebralAdorner":
                    if (this.CurrentV == null || !CurrentV.IsTurnedOn)
                    {
                        // A whole vertebra starts moving only with LeftCtrl held. The pointer
                        // position is saved as the start point for the delta moves.
                        if (Keyboard.IsKeyDown(Key.LeftCtrl))
                        {
                            CurrentV = (VertebralAdorner)e.Source;
                            CurrentVPosition = e.GetPosition(TracingLayerParent);
                            CurrentV.IsTurnedOn = true;
                            TracingLayer.Update();
                        }
                    }
                    else
                    {
                        CurrentV.IsTurnedOn = false;
                        CurrentV = null;
                        TracingLayer.Update();
                    }
                    break;
                case "SkeletalAge.OrientationMarkAdorner":
                    if (this.CurrentOMA == null || !CurrentOMA.IsTurnedOn)
                    {
                        // Orientation marks start moving only with LeftShift held. Unlike the
                        // other two kinds, an active orientation drag is ended here, in this
                        // switch, not by the checks above it.
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            CurrentOMA = (OrientationMarkAdorner)e.Source;
                            CurrentOMA.IsTurnedOn = true;
                            TracingLayer.Update();
                        }
                    }
                    else
                    {
                        CurrentOMA.IsTurnedOn = false;
                        CurrentOMA = null;
                        TracingLayer.Update();
                    }
                    break;
            }                
        }

        /// <summary>
        /// Handles moves while the pointer is over an adorner, so a point or orientation mark
        /// follows the pointer even when the image below gets no event. Whole-vertebra drags are
        /// not handled here; they move only through HandleMouseMoveForDragging.
        /// </summary>
        private void TracingLayer_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            string s = e.Source.GetType().ToString();
            Point p;
            switch (s)
            {
                case "SkeletalAge.VertebralPointAdorner":
                    if (CurrentVA != null && CurrentVA.IsTurnedOn)
                    {
                        // Code to move the dragged stuff
                        p = e.GetPosition(TracingLayerParent);
                        
                        CurrentVA.Origin.X = p.X;
                        CurrentVA.Origin.Y = p.Y;

                        TracingLayer.Update();
                    }
                    break;
                case "SkeletalAge.OrientationMarkAdorner":
                    if (CurrentOMA != null && CurrentOMA.IsTurnedOn)
                    {
                        // Code to move the dragged stuff
                        p = e.GetPosition(TracingLayerParent);
                        
                        CurrentOMA.Origin.X = p.X;
                        CurrentOMA.Origin.Y = p.Y;

                        TracingLayer.Update();
                    }
                    break;
            }
                    
        }

        /// <summary>
        /// Mouse events from the image and the scroll box both go to the shared drag helpers, so
        /// drags behave the same over either element.
        /// </summary>
        private void ViewedPhoto_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HandleMouseMoveForDragging(e);
        }

        private void ViewedPhoto_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HandleMouseDownForStoppingDragging(e);
        }

        private void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            wAbout w = new wAbout();
            w.ShowDialog();
        }

        private void ViewedPhotoScrollBox_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HandleMouseDownForStoppingDragging(e);
        }

        private void ViewedPhotoScrollBox_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HandleMouseMoveForDragging(e);
        }

        /// <summary>
        /// Command bindings are registered once the window has loaded.
        /// </summary>
        private void wMain_Loaded(object sender, RoutedEventArgs e)
        {
            StartApplication();
        }

        
    }
}
