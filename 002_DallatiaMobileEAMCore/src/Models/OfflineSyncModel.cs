/*
 * A row in a sqlite-net table that queues an action, a web service name and a JSON payload.
 */
using SQLite;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class OfflineSyncModel
    {
        private int _id;
        /// <summary>
        /// Primary key with AutoIncrement: the value is assigned by the database on insert, so new
        /// rows start at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get => _id;
            set
            {
                _id = value;
            }
        }
        public string Action { get; set; }
        public string WebService { get; set; }
        public string DataJson { get; set; }
    }
}
