/*
 * Holds plain integer tallies for display. HallDisplayData extends DisplayData with two further
 * counts.
 */
using System;
using LitJson;
using System.IO.Compression;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace GameRecord
{
    public class DisplayData
    {
        /// <summary>
        /// All counters start at 0, and nothing in this file updates them.
        /// </summary>
        public int SuccessNum;
        public int GreatSuccessNum;
        public int FailNum;
        public int GreatFailNum;
        public int EnemyNum;
        public int LuckCost;
    }

    public class HallDisplayData : DisplayData
    {
        public int BuySpecialityNum;
        public int ChatNum;
    }
}
