using System;

namespace CalsaLio.API
{
    /// <summary>
    /// A customization item: its category and its ID within it.
    /// </summary>
    [Serializable]
    public struct CustomizationID
    {
        public string Category;
        public string ID;

        public CustomizationID(string category, string id)
        {
            Category = category;
            ID = id;
        }
    }
}
