/*
 * Static helpers for an on-screen log, JSON dumps and byte conversion, plus a component that
 * removes its own GameObject after a delay. SetText builds each entry with DebugMessage and stacks
 * it above the existing text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine.UI;
using System.Text;

public class Utils_Base {


	/// <summary>
	/// 문자열 출력해주기
	/// </summary>
	/// <param name="_Text"></param>
	/// <param name="_Messages"></param>
	public static void SetText(Text _Text, params object[] _Messages){
		string myDebug = DebugMessage (_Messages);

		string txt = myDebug + "\n" + (_Text.text);

		_Text.text = txt;
	}


	/// <summary>
	/// 디버그 포맷팅
	/// </summary>
	/// <param name="messages"></param>
	/// <returns></returns>
	public static string DebugMessage(params object[] messages)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder (); 

		sb.Append ("<color=cyan> CurServerTick:{0} ==> </color>");


		for (int i = 0; i < messages.Length; ++i) {
			sb.AppendFormat (" {0} , ", messages [i]);
		}
	
		return sb.ToString ();
	}



	/// <summary>
	/// 객체 JSON 문자열화
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	public static string GetMember(params object[] obj)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder (); 

		for (int i = 0; i < obj.Length; ++i) {
			// Each object becomes its own JSON text with " // " in front, so two objects give " //
			// {...} // {...}".
			sb.AppendFormat (" // {0}", JsonConvert.SerializeObject(obj[i]));
		}

		return sb.ToString ();
	}




	public static byte[] ToBytes(string stringToConvert)
	{

		byte[] buffer = System.Text.Encoding.UTF8.GetBytes (stringToConvert);


		return buffer;

	}


	public static byte[] ToBytes(object _Source)
	{
		// The object's type must be marked serializable, or Serialize throws.
		BinaryFormatter bf = new BinaryFormatter();
		using (MemoryStream ms = new MemoryStream())
		{
			bf.Serialize(ms, _Source);
			return ms.ToArray();
		}


	}
		

	public static string ToString(byte[] bytes)
	{

		// Reverses the string overload of ToBytes. Bytes from the object overload are
		// binary-formatted data, not text.
		return System.Text.Encoding.UTF8.GetString (bytes);
	}
}




public class AutoDestroy : MonoBehaviour
{
	public float destroySec;

	IEnumerator Start( )
	{
		// WaitForSeconds counts scaled time, so a Time.timeScale of zero keeps the object alive.
		// destroySec is read only once, when Start begins.
		yield return new WaitForSeconds( destroySec );
		Destroy( gameObject );
	}
}
