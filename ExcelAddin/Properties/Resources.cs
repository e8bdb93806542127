/*
 * Loads the ribbon's PNG images from resources named ExcelAddin.Resources plus the file name;
 * every property read builds a new Bitmap.
 */
namespace ExcelAddin.Properties
{
    using System.Drawing;

    /// <summary>The ribbon's images, embedded from Resources\*.png.</summary>
    internal static class Resources
    {
        internal static Bitmap _lock => Load("lock.png");

        internal static Bitmap unlock => Load("unlock.png");

        internal static Bitmap Q_logo => Load("Q_logo.png");

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ExcelAddin.Resources." + name));
        }
    }
}
