/*
 * Reads an XML file into a lookup table for the vegetable catalogue and supplies small
 * null-or-empty helpers. getYasaiZukan scans every Oyasai element, keys it by its first attribute
 * and stores its name, inner text and point value. isEmpty backs NVL and strNVL, which fall back
 * to a default when their input is null or empty.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace DrariTra{
	public class DrariTraRead {

		private const string YASAI_NODE =  "Oyasai";
		private const string YASAI_KEY_ATRBT =  "OyasaiKey";
		private const string YASAI_NAME_ATRBT =  "OyasaiName";
		private const string YASAI_POINT =  "OyasaiPoint";

		//野菜図鑑用
		public static Dictionary<string,string[]> getYasaiZukan(string xmlPath){
			
			Dictionary<string,string[]> dict = new Dictionary<string,string[]>();
			// Each entry gets its own three-slot array, and a fresh one is allocated after each
			// store so later elements do not overwrite stored ones.
			string[] st = new string[3];
			
			try{
				string oyasaiKey;
				string oyasaiName;
				string oyasaiPont;

				using XmlReader reader = XmlReader.Create(xmlPath);
				
				while (reader.Read()) {
					
					if (reader.NodeType == XmlNodeType.Element && strNVL(YASAI_NODE,string.Empty).Equals(reader.LocalName)) {
						// Attributes are read by position, not by the name constants, so each
						// element must list key, name and point in that order; an element with
						// attributes a, b, 3 and text t yields dict["a"] = {"b", "t", "3"}.
						oyasaiKey = reader.GetAttribute(0);
						oyasaiName = reader.GetAttribute(1);
						oyasaiPont = reader.GetAttribute(2);
						st[0] = oyasaiName;
						st[1] = reader.ReadString();
						st[2] = oyasaiPont;
						// A repeated key replaces the earlier entry instead of throwing.
						dict[oyasaiKey] = st;
						st = new string[3];
					}
				}
			}
			catch(Exception){
				// Any failure, such as a missing file or malformed XML, ends the scan and returns
				// the entries read so far, so the caller gets a partial or empty dictionary rather
				// than an exception.
				return dict;
			}
			return dict;
		}


		/// <summary>
		/// Strings count as empty when null or zero length, and collections when they hold no
		/// elements. Anything else counts as empty only when null, and that includes a null string,
		/// which fails the is test.
		/// </summary>
		public static bool isEmpty(object obj){
			if(obj is string){
				
				string chkStr = obj as string;
				
				return chkStr == null || chkStr.Length == 0;
				
			}else if (obj is ICollection) {
				
				ICollection chkicol = obj as ICollection;
				
				return chkicol == null || chkicol.Count == 0;
				
			} else {
				
				return obj == null;
				
			}
		}
		
		/// <summary>
		/// Returns obj unless it is empty, then defObj unless it is empty too, otherwise a new T;
		/// for example, NVL(new List&lt;int&gt;(), null) returns a fresh empty list.
		/// </summary>
		public static T NVL<T>( T obj, T defObj = null )where T : class, new() {
			
			return (isEmpty(obj)? (isEmpty(defObj)? new T() : defObj) : obj);
		}
		
		//String型、null,0件の場合、引数２は空文字、それ以外は引数１を返却する
		public static string strNVL( string str, string defStr = "" ) {
			return (isEmpty(str)? defStr : str);
		}




	}
}
