/*
 * Stores any serializable object in PlayerPrefs by binary-serializing it and saving the bytes as a
 * Base64 string, and Load reverses this. Save and Load must use the same key and the same type T.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
public class FileController : MonoBehaviour {
	public static bool Save<T> (string prefKey,T serializableObject) {
		MemoryStream memoryStream = new MemoryStream ();
		BinaryFormatter binaryFormatter = new BinaryFormatter ();
		
		binaryFormatter.Serialize (memoryStream,serializableObject);
		// Base64 is needed because PlayerPrefs holds only strings, ints and floats.
		string base64String = Convert.ToBase64String (memoryStream.ToArray ());
      
		// Only a PlayerPrefsException gives false; a serialization error above still throws.
		try {
			PlayerPrefs.SetString (prefKey, base64String);
		} catch (PlayerPrefsException) {
			return false;
		}
		return true;
	}

	public static T Load<T> (string prefKey) {
		if (!PlayerPrefs.HasKey (prefKey)) {
			// A missing key yields default(T), which is null for reference types, rather than an
			// error.
			return default(T);
		}
		BinaryFormatter binaryFormatter = new BinaryFormatter ();

		string base64String = PlayerPrefs.GetString (prefKey);
		MemoryStream memoryStream = new MemoryStream (Convert.FromBase64String (base64String));
		T result = (T)binaryFormatter.Deserialize (memoryStream);

		return result;



	}

}
