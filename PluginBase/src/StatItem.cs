/*
 * Holds one statistic row: an item name, a visit count and a day string, all fixed by the
 * constructor.
 */
namespace PluginBase
{
    public class StatItem
    {
        #region fields


        public StatItem(string itemName, int visitCount, string day)
        {
            Name = itemName;
            Count = visitCount;
            Day = day;
        } 
        #endregion

        #region Properties

        public string Name { get; private set; }

        public int Count { get; private set; }

        public string Day { get; private set; }

        #endregion
    }
}
