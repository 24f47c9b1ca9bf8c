using System;
using zenveLix.Datas.Sqlites.Orm.Attributes;

namespace zenveLix.Excel
{
    [System.Serializable]
    public class GameInfo :Datas.Sqlites.Orm.IDataItem<int>
    {
        /// <summary>
        /// the game kind (GameManager.GameName)
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int id;
        [Column(Upgrade = true)]
        public string name;
        [Column(Upgrade = true)]
        public int score;
        /// <summary>
        /// practice price in coins
        /// </summary>
        [Column(Upgrade = true)]
        public int price;
        public bool buyPractice;
        [Column(Upgrade = true)]
        public string background_music;
        /// <summary>
        /// Language key of the tutorial line
        /// </summary>
        [Column(Upgrade = true)]
        public string descrption;

        [Column(Ignore = true)]
        public virtual int DataId { get { return this.id; } set { this.id = value; } }
    }
}
