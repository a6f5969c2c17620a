/*
 * Keeps a per-round count for each ItemType in a dictionary. Reset must run before AddCount or
 * GetCount, because both index the dictionary directly and throw KeyNotFoundException for a
 * missing key.
 */
using UnityEngine;
using System.Collections.Generic;

public class oyasaiCount : MonoBehaviour {

    public enum ItemType
    {
        shortCake,  //ショートケーキ  0
        holeCake,   //ホールケーキ    1

        pasuta,     //パスタ          2
        tougarasi,  //とうもろこし    3
        kinoko,     //きのこ          4

        onion,      //たまねぎ        5
        cabbage,    //キャベツ        6
        mame_s,     //さやエンドウ    7
        tomato,     //トマト          8
        mame,       //えだまめ        9
        nasubi,     //なすび          10
        burokori,   //ブロッコリー    11
        carrot,     //にんじん        12

        watermelon, //すいか          13
        orangeJuice,//オレンジジュース  14
        makaron,    //マカロン        15
    }

    public Dictionary<ItemType, int> itemDict = new Dictionary<ItemType, int>();

    /// <summary>
    /// Clearing first lets Reset run again without Add throwing on duplicate keys; afterwards every
    /// enum value maps to 0.
    /// </summary>
    public void Reset()
    {
        itemDict.Clear();
        foreach (ItemType type in System.Enum.GetValues(typeof(ItemType)))
        {
            //野菜カウンターを初期化する。
            itemDict.Add(type, 0);
        }
    }

    public void AddCount(ItemType type)
    {
        itemDict[type]++;
    }

    public int GetCount(ItemType type)
    {
        return itemDict[type];
    }
}
