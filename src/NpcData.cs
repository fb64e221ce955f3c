using System;
using UnityEngine;

public class NpcData : MonoBehaviour
{
    /// <summary>
    /// Serializable lets Unity show and save each funclist entry in the Inspector.
    /// </summary>
    [Serializable]
    public class function
    {
        public string func = "enterlevelmap";
        public int mapid = 1001;
        public string mapoint = "start";
    }

    public function[] funclist;

    public int npcid = 2003;
}
