/*
 * Maps each row of the SQLite table tb_Item to an object, with the item_ID column as primary key.
 */
using SQLite;

namespace WeekCalendarApp
{
    [Table("tb_Item")]
    public class Item
    {
        [PrimaryKey, Column("item_ID")]
        public int item_ID { get; set; }

        [MaxLength(7)]
        public int item_YEARWEEK { get; set; }

        [MaxLength(255)]
        public string item_CONTENT { get; set; }

        public int item_STATUS { get; set; }
    }
}
