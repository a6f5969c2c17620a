/*
 * Holds the picture book's entries as a serializable list, each with key, name, comment and point
 * text.
 */
using UnityEngine;
using System.Collections.Generic;

//図鑑データ
public class Entity_picBookDataXlsVer : ScriptableObject {

	public List<Param> param = new List<Param> ();

	[System.Serializable]
	public class Param {
		public string KEYFIELD;
		public string NAME;
		public string COMMENT;
		public string POINT;
	}
}
