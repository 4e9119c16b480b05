/*
 * Holds a table of six sticker rows. Each row has a name, an integer rotation, a sprite name, and
 * German and English text. AddRowGeneric turns one list of cell strings into a CheatStickerRow and
 * appends it to Rows. Lookups by rowIds value or by name index Rows by position, so they only find
 * the intended row if rows were appended in rowIds order. Each row exposes its five stored fields
 * as strings, either by position or by column name.
 */
namespace Google2u
{
using System;

[Serializable]
public class CheatStickerRow : IGoogle2uRow
{
	public string _Name;
	public int _Rotate;
	public string _SpriteName;
	public string _German;
	public string _English;

	/// <summary>
	/// The first argument is accepted but never stored. Every other string is trimmed, so a null
	/// argument makes Trim throw a NullReferenceException.
	/// </summary>
	public CheatStickerRow (string __CHEATSTICKER_ID, string __Name, string __Rotate, string __SpriteName, string __German, string __English)
	{
		_Name = __Name.Trim ();
		int __Rotate_int;
		// NumberStyles.Any with the invariant culture accepts signs, spaces and group separators,
		// so "1,080" becomes 1080. Text that fails to parse is logged, and _Rotate keeps its
		// default of 0.
		if (int.TryParse (__Rotate, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out __Rotate_int)) {
			_Rotate = __Rotate_int;
		} else {	
			UnityEngine.Debug.LogError ("Failed To Convert _Rotate string: " + __Rotate + " to int");
		}
		_SpriteName = __SpriteName.Trim ();
		_German = __German.Trim ();
		_English = __English.Trim ();

	}

	public int Length {
		get {
			return 5;
		}
	}

	public string this [int i] {
		get {
			return GetStringDataByIndex (i);
		}
	}

	/// <summary>
	/// Indexes 0 to 4 follow the field order above. Any other index falls through the switch and
	/// returns an empty string instead of throwing.
	/// </summary>
	public string GetStringDataByIndex (int index)
	{
		string result = string.Empty;
		switch (index) {
		case 0:
			result = _Name.ToString ();
			break;
		case 1:
			result = _Rotate.ToString ();
			break;
		case 2:
			result = _SpriteName.ToString ();
			break;
		case 3:
			result = _German.ToString ();
			break;
		case 4:
			result = _English.ToString ();
			break;
		}
		return result;
	}

	/// <summary>
	/// colID must match a field name exactly, including the underscore and case. An unknown column
	/// gives an empty string.
	/// </summary>
	public string GetStringData (string colID)
	{
		string result = string.Empty;
		switch (colID) {
		case "_Name":
			result = _Name.ToString ();
			break;
		case "_Rotate":
			result = _Rotate.ToString ();
			break;
		case "_SpriteName":
			result = _SpriteName.ToString ();
			break;
		case "_German":
			result = _German.ToString ();
			break;
		case "_English":
			result = _English.ToString ();
			break;
		}
		return result;
	}

	public override string ToString ()
	{
		string result = string.Empty;
		result += "{_Name : " + _Name.ToString () + "} ";
		result += "{_Rotate : " + _Rotate.ToString () + "} ";
		result += "{_SpriteName : " + _SpriteName.ToString () + "} ";
		result += "{_German : " + _German.ToString () + "} ";
		result += "{_English : " + _English.ToString () + "} ";
		return result;
	}
}

public class CheatSticker : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Kept in the same order as rowIds, so rowNames[i] names the row that rowIds value i selects.
	/// </summary>
	public string[] rowNames = new string[]{
"CSticker1",
"CSticker2",
"CSticker3",
"CSticker4",
"CSticker5",
"CSticker6",
};

	public System.Collections.Generic.List<CheatStickerRow> Rows = new System.Collections.Generic.List<CheatStickerRow>();

	public override void AddRowGeneric (System.Collections.Generic.List<string> input)
	{
		// input[0] is the ID cell, which the row constructor discards. The list needs at least six
		// entries, or the List indexer throws.
		Rows.Add (new CheatStickerRow (input [0], input [1], input [2], input [3], input [4], input [5]));
	}

	public enum rowIds
	{
		CSticker1,
		CSticker2,
		CSticker3,
		CSticker4,
		CSticker5,
		CSticker6,
	}

	public override void Clear ()
	{
		Rows.Clear ();
	}

	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow result = null;
		try {
			// Enum.Parse is case-sensitive and also accepts a numeric string, so "2" selects
			// Rows[2]. An index past the end of Rows throws ArgumentOutOfRangeException, which
			// derives from ArgumentException. That case is also logged with this message, and null
			// is returned.
			result = Rows [(int)System.Enum.Parse (typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			UnityEngine.Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return result;
	}

	public IGoogle2uRow GetGenRow (rowIds in_RowID)
	{
		IGoogle2uRow result = null;
		try {
			// If Rows is still empty or shorter than the value, the catch logs the error and null
			// is returned.
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public CheatStickerRow GetRow (rowIds in_RowID)
	{
		CheatStickerRow result = null;
		try {
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public CheatStickerRow GetRow (string in_RowString)
	{
		CheatStickerRow result = null;
		try {
			result = Rows [(int)System.Enum.Parse (typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			UnityEngine.Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return result;
	}
}
}
