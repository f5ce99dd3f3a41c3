using System;

namespace Assets.Scripts.Common.Environment
{
    /// <summary>
    /// One promoted app; Image holds a base64 PNG.
    /// </summary>
    public class PromoItem
    {
        public string AppName;
        public string PackageName;
        public bool Enabled;
        public string Image;

        public byte[] GetImage()
        {
            if (string.IsNullOrEmpty(Image))
            {
                return null;
            }

            return Convert.FromBase64String(Image);
        }
    }
}
