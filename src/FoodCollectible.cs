/*
 * Handles trigger contacts for a pickup object and stores per-round pickup tallies. A
 * Ground-tagged collider removes the object with nothing counted. A Player-tagged collider runs an
 * effect chosen by this object's own tag: a sound, one or more SendMessage calls to the player
 * object, and an increment in the shared oyasaiCount. The object is then destroyed. SaveItemTotals
 * later adds those tallies into running PlayerPrefs totals, so the counter must have been Reset
 * first, which gives every ItemType a key.
 */
using UnityEngine;

public class FoodCollectible : MonoBehaviour {

    [SerializeField]
    public oyasaiCount counter;

    /// <summary>
    /// Adds this round's count for each of the 16 item types to the total already stored under its
    /// key, so totals grow across rounds: a stored SHORTCAKE of 5 plus 3 collected now becomes 8.
    /// PlayerPrefs.GetInt returns 0 for a key never written, so the first round just stores its
    /// count. Calling this twice in one round adds the counts twice, which is why remon guards it
    /// with oyasaiSaveFlg.
    /// </summary>
    public void SaveItemTotals()
    {
        //counterからplayerprefeへの保存
        PlayerPrefs.SetInt("SHORTCAKE", counter.GetCount(oyasaiCount.ItemType.shortCake) + PlayerPrefs.GetInt("SHORTCAKE"));
        PlayerPrefs.SetInt("HOLECAKE", counter.GetCount(oyasaiCount.ItemType.holeCake) + PlayerPrefs.GetInt("HOLECAKE"));
        PlayerPrefs.SetInt("PASUTA", counter.GetCount(oyasaiCount.ItemType.pasuta) + PlayerPrefs.GetInt("PASUTA"));
        PlayerPrefs.SetInt("TOUGARASI", counter.GetCount(oyasaiCount.ItemType.tougarasi) + PlayerPrefs.GetInt("TOUGARASI"));
        PlayerPrefs.SetInt("KINOKO", counter.GetCount(oyasaiCount.ItemType.kinoko) + PlayerPrefs.GetInt("KINOKO"));
        PlayerPrefs.SetInt("ONION", counter.GetCount(oyasaiCount.ItemType.onion) + PlayerPrefs.GetInt("ONION"));
        PlayerPrefs.SetInt("CABBAGE", counter.GetCount(oyasaiCount.ItemType.cabbage) + PlayerPrefs.GetInt("CABBAGE"));
        PlayerPrefs.SetInt("MAME_S", counter.GetCount(oyasaiCount.ItemType.mame_s) + PlayerPrefs.GetInt("MAME_S"));
        PlayerPrefs.SetInt("TOMATO", counter.GetCount(oyasaiCount.ItemType.tomato) + PlayerPrefs.GetInt("TOMATO"));
        PlayerPrefs.SetInt("MAME", counter.GetCount(oyasaiCount.ItemType.mame) + PlayerPrefs.GetInt("MAME"));
        PlayerPrefs.SetInt("NASUBI", counter.GetCount(oyasaiCount.ItemType.nasubi) + PlayerPrefs.GetInt("NASUBI"));
        PlayerPrefs.SetInt("BUROKORI", counter.GetCount(oyasaiCount.ItemType.burokori) + PlayerPrefs.GetInt("BUROKORI"));
        PlayerPrefs.SetInt("CARROT", counter.GetCount(oyasaiCount.ItemType.carrot) + PlayerPrefs.GetInt("CARROT"));
        PlayerPrefs.SetInt("WATERMELON", counter.GetCount(oyasaiCount.ItemType.watermelon) + PlayerPrefs.GetInt("WATERMELON"));
        PlayerPrefs.SetInt("ORANGEJUICE", counter.GetCount(oyasaiCount.ItemType.orangeJuice) + PlayerPrefs.GetInt("ORANGEJUICE"));
        PlayerPrefs.SetInt("MAKARON", counter.GetCount(oyasaiCount.ItemType.makaron) + PlayerPrefs.GetInt("MAKARON"));
        // Writes the new values to disk now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The Ground branch is tested first, so a Ground-tagged collider never reaches the player
        // effects.
        if (gameObject != null && col.tag == "Ground")
        {
            Destroy(gameObject);
        }
        else if (col.tag == "Player")
        {
            // The pickup's own tag picks the effect, not the collider's tag. In remon, ApplyDamage
            // adds its argument to score, getBonusPoint raises bonusValue by one, and getPlusPoint
            // adds seconds to gameTime.
            switch (tag)
            {
                case "shortCake":{ //ショートケーキ
                        AudioHit.Popoyu(2);
                        col.gameObject.SendMessage("ApplyDamage", 10);
                        counter.AddCount(oyasaiCount.ItemType.shortCake);
                        Destroy(gameObject);
                        break;
                    }
                case "holeCake":{ //ダイゴミプディング
                        AudioHit.Popoyu(2);
                        // Worth 100 points and one megamiPoint, which remon's making resets to 0
                        // each round.
                        col.gameObject.SendMessage("ApplyDamage", 100);
                        counter.AddCount(oyasaiCount.ItemType.holeCake);
                        GameProgress.megamiPoint++;
                        Destroy(gameObject);
                        break;
                    }
                case "pasuta":{ //パスタ
                        AudioHit.Popoyu(3);
                        // pasuta, tougarasi and kinoko add nothing to score; each one only raises
                        // the bonus gauge.
                        col.gameObject.SendMessage("getBonusPoint");
                        counter.AddCount(oyasaiCount.ItemType.pasuta);
                        Destroy(gameObject);
                        break;
                    }
                case "tougarasi":{ //とうもろこし
                        AudioHit.Popoyu(3);
                        col.gameObject.SendMessage("getBonusPoint");
                        counter.AddCount(oyasaiCount.ItemType.tougarasi);
                        Destroy(gameObject);
                        break;
                    }
                case "kinoko":{ //きのこ
                        AudioHit.Popoyu(3);
                        col.gameObject.SendMessage("getBonusPoint");
                        counter.AddCount(oyasaiCount.ItemType.kinoko);
                        Destroy(gameObject);
                        break;
                    }
                case "onion":{ //たまねぎ
                        AudioHit.Popoyu(1);
                        // A negative amount lowers the score: with score at 30, an onion leaves
                        // 20, and a cabbage takes 100 off.
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.onion);
                        Destroy(gameObject);
                        break;
                    }
                case "cabbage":{ //キャベツ
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -100);
                        counter.AddCount(oyasaiCount.ItemType.cabbage);
                        Destroy(gameObject);
                        break;
                    }
                case "mame_s":{ //さやエンドウ
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.mame_s);
                        Destroy(gameObject);
                        break;
                    }
                case "tomato":{ //トマト
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.tomato);
                        Destroy(gameObject);
                        break;
                    }
                case "mame":{ //えだまめ
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.mame);
                        Destroy(gameObject);
                        break;
                    }
                case "nasubi":{ //なすび
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.nasubi);
                        Destroy(gameObject);
                        break;
                    }
                case "burokori":{ //ブロッコリー
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.burokori);
                        Destroy(gameObject);
                        break;
                    }
                case "carrot":{ //にんじん
                        AudioHit.Popoyu(1);
                        col.gameObject.SendMessage("ApplyDamage", -10);
                        counter.AddCount(oyasaiCount.ItemType.carrot);
                        Destroy(gameObject);
                        break;
                    }
                case "watermelon":{ //すいか
                        AudioHit.Popoyu(5);
                        // In ENDRESS mode the player gets lifePlus with 1 instead of 100 points;
                        // in every mode the bonus gauge also rises by one.
                        if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS)
                        {
                            col.gameObject.SendMessage("lifePlus", 1);
                        }
                        else
                        {
                            col.gameObject.SendMessage("ApplyDamage", 100);
                        }
                        counter.AddCount(oyasaiCount.ItemType.watermelon);
                        col.gameObject.SendMessage("getBonusPoint");
                        Destroy(gameObject);
                        break;
                    }
                case "orangeJuice":{ //オレンジジュース
                        AudioHit.Popoyu(5);
                        // Adds 15 seconds to remon's gameTime and gives no score.
                        col.gameObject.SendMessage("getPlusPoint",15);
                        counter.AddCount(oyasaiCount.ItemType.orangeJuice);
                        Destroy(gameObject);
                        break;
                    }
                case "makaron":{ //マカロン
                        AudioHit.Popoyu(5);
                        // In ENDRESS mode lifePlus is also sent, with no argument; in every mode
                        // the score still gains 1000.
                        if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS)
                        {
                            col.gameObject.SendMessage("lifePlus");
                        }
                        col.gameObject.SendMessage("ApplyDamage", 1000);
                        counter.AddCount(oyasaiCount.ItemType.makaron);
                        Destroy(gameObject);
                        break;
                    }
                // An unknown tag plays no sound and counts nothing.
                default:{
                        break;
                    }
            }
            // Runs for every Player contact, including unmatched tags, so anything the player
            // touches is removed. Destroy takes effect after the current frame, so this call and
            // the per-case calls act on the same live object.
            Destroy(gameObject);

        }
    }
}
