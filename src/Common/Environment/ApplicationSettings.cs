using System.Collections.Generic;

namespace Assets.Scripts.Common.Environment
{
    /// <summary>
    /// Read with XmlSerializer from the text asset Resources/ApplicationSettings.
    /// </summary>
    public class ApplicationSettings
    {
        public List<PromoItem> PromoItems;
    }
}
