/*
 * Defines the application's routed UI commands, each created once in a static constructor with its
 * menu text, name, owner type and keyboard shortcut. The shortcuts are stored in each command's
 * input gestures. ImageBlob turns stored image bytes into a displayable bitmap and turns a bitmap
 * back into JPEG bytes.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace SkeletalAge
{
    public class MyAppCommands
    {
        #region Routed Commands
        /// <summary>
        /// Command to create a new record from a digital cephalogram
        /// </summary>
        public static RoutedUICommand NewRecordCommand;
        /// <summary>
        /// Command to create a new record from the computer screen
        /// </summary>
        public static RoutedUICommand NewScreenRecordCommand;
        public static RoutedUICommand OpenRecordCommand;
        /// <summary>
        /// Command to open a cephalogram
        /// </summary>
        public static RoutedUICommand OpenCephalogramCommand;
        public static RoutedUICommand ZoomInCommand;
        public static RoutedUICommand ZoomOutCommand;
        public static RoutedUICommand RotateLeft90Command;
        public static RoutedUICommand RotateLeft1Command;
        public static RoutedUICommand RotateRight90Command;
        public static RoutedUICommand RotateRight1Command;
        public static RoutedUICommand SaveCommand;
        public static RoutedUICommand SaveAsCommand;
        public static RoutedUICommand OnScreenCommand;

        public static RoutedUICommand CloseCommand;
        public static RoutedUICommand HelpCommand;


        #endregion
        /// <summary>
        /// Static consturctor
        /// </summary>
        /// <remarks>
        /// Becuase all fields are static, this constructor will be invoked before
        /// there is any access to the fields of this class
        /// </remarks>

        static MyAppCommands()
        {
            // A new collection is built for each command so that no two commands share one gesture
            // list.
            InputGestureCollection inputs;

            // New record
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.N, ModifierKeys.Control));
            // RoutedUICommand takes the display text first, then the command name and the owning
            // type. Ctrl+N and Ctrl+Shift+N differ only by Shift.
            NewRecordCommand = new RoutedUICommand("From Digital Cephalogram", "NewRecord", typeof(MyAppCommands), inputs);

            // New screen record
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift));
            NewScreenRecordCommand = new RoutedUICommand("From Computer Screen", "NewScreenRecord", typeof(MyAppCommands), inputs);

            // Open
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.O, ModifierKeys.Control));
            OpenRecordCommand = new RoutedUICommand("Open Record", "OpenRecord", typeof(MyAppCommands), inputs);

            // Open cephalogram
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.C, ModifierKeys.Control | ModifierKeys.Shift));
            OpenCephalogramCommand = new RoutedUICommand("Open Cephalogram", "OpenCephalogram", typeof(MyAppCommands), inputs);

            // Zoom in
            inputs = new InputGestureCollection();
            // The third argument sets the text shown for the shortcut, here Ctrl +, instead of
            // text derived from the key's enumeration name.
            inputs.Add(new KeyGesture(Key.OemPlus, ModifierKeys.Control, "Ctrl +"));
            ZoomInCommand = new RoutedUICommand("Zoom In", "ZoomIn", typeof(MyAppCommands), inputs);

            // Zoom out
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.OemMinus, ModifierKeys.Control, "Ctrl -"));
            ZoomOutCommand = new RoutedUICommand("Zoom Out", "ZoomOut", typeof(MyAppCommands), inputs);

            // Rotate Left90
            inputs = new InputGestureCollection();
            // Oem4 and Oem6 are the bracket keys on a US layout. Ctrl with a bracket turns 90
            // degrees, and Shift with the same key turns 1 degree.
            inputs.Add(new KeyGesture(Key.Oem4, ModifierKeys.Control, "Ctrl {"));
            RotateLeft90Command = new RoutedUICommand("Rotate Left 90", "RotateLeft90", typeof(MyAppCommands), inputs);

            // Rotate left1
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Oem4, ModifierKeys.Shift, "Shift {"));
            RotateLeft1Command = new RoutedUICommand("Rotate Left 1", "RotateLeft1", typeof(MyAppCommands), inputs);

            // Rotate Right90
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Oem6, ModifierKeys.Control, "Ctrl }"));
            RotateRight90Command = new RoutedUICommand("Rotate Right 90", "RotateRight90", typeof(MyAppCommands), inputs);
            // Rotate right1
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Oem6, ModifierKeys.Shift, "Shift }"));
            RotateRight1Command = new RoutedUICommand("Rotate Right 1", "RotateRight1", typeof(MyAppCommands), inputs);
            
            // OnScreen
            inputs = new InputGestureCollection();
            // F3 alone is accepted as a gesture. KeyGesture throws for a plain letter or digit
            // without a modifier, but function keys are allowed.
            inputs.Add(new KeyGesture(Key.F3));
            OnScreenCommand = new RoutedUICommand("On Screen", "OnScreen", typeof(MyAppCommands), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Q, ModifierKeys.Control));
            CloseCommand = new RoutedUICommand("Close", "Close", typeof(MyAppCommands), inputs);

            // Save
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            SaveCommand = new RoutedUICommand("Save Record", "Save", typeof(MyAppCommands), inputs);
            // Save As
            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.A, ModifierKeys.Control));
            SaveAsCommand = new RoutedUICommand("Save Record As", "SaveAs", typeof(MyAppCommands), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.F1));
            HelpCommand = new RoutedUICommand("Help", "Help", typeof(MyAppCommands), inputs);
        }
    }
    /// <summary>
    /// Converts between the byte array kept in a Cephalogram's CephImage and WPF image objects.
    /// </summary>
    public static class ImageBlob
    {
        /// <summary>
        /// Returns null for null data rather than an empty image. Otherwise the bytes are wrapped
        /// in a MemoryStream and decoded between BeginInit and EndInit, and data no codec
        /// recognizes makes EndInit throw.
        /// </summary>
        public static ImageSource ByteArrayToImageSource(byte[] data)
        {
            BitmapImage image = null;

            if (null != data)
            {
                image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(data);
                image.EndInit();
            }

            return image;
        }
        /// <summary>
        /// Every call re-encodes as JPEG through GetMemoryStream, so an image that is loaded and
        /// saved repeatedly is compressed again each time. ToArray returns the whole stream
        /// regardless of its position.
        /// </summary>
        public static byte[] BitmapSourceToByteArray(BitmapSource bs)
        {
            MemoryStream ms = new MemoryStream();

            GetMemoryStream(bs, ms);

            return ms.ToArray();
        }

        private static void GetMemoryStream(BitmapSource bitmapSource, Stream stream)
        {
            JpegBitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
            // The encoder works on frames, so the source is wrapped as a single BitmapFrame and
            // the encoder's default quality applies.
            jpegBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            jpegBitmapEncoder.Save(stream);
            stream.Flush();
        }        
    }
}
