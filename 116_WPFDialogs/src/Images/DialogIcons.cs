/*
 * Turns a DialogImage value or a URI into a BitmapImage for a dialog icon, and returns null when
 * nothing can be loaded. An enum value is looked up in a lazily built table of file names. The
 * file name is joined to a pack URI under the assembly's Images folder and handed to the URI
 * overload, so both paths share one way of handling failures.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace WPFDialogs.Images
{
    public enum DialogImage
    {
        Default = 0,
        History = 1,
        Phone = 2,
        Employee = 3,
        StatusCriticalError = 4,
        Info = 5,
        Information = 6,
        Question = 7,
        Warning = 8,
        Message = 9,
        Grid = 10,
        BI = 11,
        Ipo = 12,
        Webhelp = 13,
        User_history = 14
    }

    public static class DialogIcons
    {
        /// <summary>
        /// Pack URI prefix; for example, History resolves to this prefix followed by
        /// ShowFullHistory_16x.png.
        /// </summary>
        private static string _imagePath = "pack://application:,,,/WPFDialogs;component/Images/";

        public static BitmapImage GetIcon(Uri iconUri)
        {
            BitmapImage bitmapImage = null;

            if (iconUri != null)
            {
                // Any load failure is swallowed, so a bad URI gives null instead of an exception.
                try
                {
                    bitmapImage = new BitmapImage(iconUri);
                }
                catch
                {
                }
            }

            return bitmapImage;
        }

        public static BitmapImage GetIcon(DialogImage icon)
        {
            BitmapImage bitmapImage = null;

            // Only History, Phone, Employee and StatusCriticalError have entries, so Default and
            // every other value return null.
            if (Images.TryGetValue(icon, out var iconPath))
            {
                var iconUri = new Uri(_imagePath + iconPath);
                bitmapImage = GetIcon(iconUri);
            }

            return bitmapImage;
        }

        private static Dictionary<DialogImage, string> images = null;
        public static Dictionary<DialogImage, string> Images
        {
            get
            {
                if (images == null)
                {
                    InitializeImages();
                }
                return images;
            }
        }

        private static void InitializeImages()
        {
            images = new Dictionary<DialogImage, string>();

            images.Add(DialogImage.History, "ShowFullHistory_16x.png");
            images.Add(DialogImage.Phone, "Phone_16x.png");
            images.Add(DialogImage.Employee, "Employee.png");
            images.Add(DialogImage.StatusCriticalError, "StatusCriticalError_exp_16x.png");
        }
    }
}
