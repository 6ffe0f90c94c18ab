/*
 * Holds two string lists, faverEpisodeList and faverSongList, each starting empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankEpisodeData
{
    public List<string> faverEpisodeList = new List<string>();
    public List<string> faverSongList = new List<string>();
}
