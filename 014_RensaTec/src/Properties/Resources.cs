/*
 * Gives typed access to the images in the assembly's RensaTec.Properties.Resources resource set;
 * each image property asks one shared ResourceManager, with an optional culture override.
 */
namespace RensaTec.Properties
{
    /// <summary>
    /// The project's resources (Resources.resx), as Visual Studio's resource generator makes them:
    /// the tick of the checked menu items and the folder icon.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and then reused by every property.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("RensaTec.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            // Setting it makes later lookups use this culture instead of the current UI culture.
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap folder_icon
        {
            get
            {
                // GetObject returns null when the name is missing, and the cast passes that null
                // on; a null resourceCulture means the current UI culture is used.
                object obj = ResourceManager.GetObject("folder_icon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tick
        {
            get
            {
                object obj = ResourceManager.GetObject("tick", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
