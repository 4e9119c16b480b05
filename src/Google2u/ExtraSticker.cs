/*
 * Holds a table of 29 sticker rows with the same five columns as the cheat sticker table: name,
 * integer rotation, sprite name, and German and English text. A loader feeds one list of cell
 * strings per row into AddRowGeneric, which builds an ExtraStickerRow and appends it to Rows.
 * GetRow and GetGenRow turn a rowIds value, or a name parsed into one, into a position in Rows.
 * That only selects the intended row if rows arrived in rowIds order. Failed lookups log through
 * Unity and return null.
 */
namespace Google2u
{
using System;

[Serializable]
public class ExtraStickerRow : IGoogle2uRow
{
	public string _Name;
	public int _Rotate;
	public string _SpriteName;
	public string _German;
	public string _English;

	/// <summary>
	/// The ID argument is dropped. The other strings are trimmed, so none of them may be null.
	/// </summary>
	public ExtraStickerRow (string __EXTRASTICKER_ID, string __Name, string __Rotate, string __SpriteName, string __German, string __English)
	{
		_Name = __Name.Trim ();
		int __Rotate_int;
		// Surrounding whitespace is allowed, so " 45 " parses to 45. On failure an error is logged
		// and _Rotate stays 0.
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
	/// The positions match the field declaration order. Out-of-range positions yield an empty
	/// string.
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
	/// Case-sensitive match on the field name. Unmatched names return an empty string rather than
	/// null.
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

	/// <summary>
	/// Produces one "{field : value} " block per field, with a trailing space. For example, a
	/// rotation of 90 gives "{_Rotate : 90} ".
	/// </summary>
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

public class ExtraSticker : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// The first name differs in case from the rest, and Enum.Parse is case-sensitive. So
	/// "Esticker1" or "ESticker2" fails to parse and is logged.
	/// </summary>
	public string[] rowNames = new string[]{
"ESticker1",
"Esticker2",
"Esticker3",
"Esticker4",
"Esticker5",
"Esticker6",
"Esticker7",
"Esticker8",
"Esticker9",
"Esticker10",
"Esticker11",
"Esticker12",
"Esticker13",
"Esticker14",
"Esticker15",
"Esticker16",
"Esticker17",
"Esticker18",
"Esticker19",
"Esticker20",
"Esticker21",
"Esticker22",
"Esticker23",
"Esticker24",
"Esticker25",
"Esticker26",
"Esticker27",
"Esticker28",
"Esticker29",
};

	public System.Collections.Generic.List<ExtraStickerRow> Rows = new System.Collections.Generic.List<ExtraStickerRow>();

	public override void AddRowGeneric (System.Collections.Generic.List<string> input)
	{
		// The six cells must be in column order, with the ID first. A shorter list throws from the
		// List indexer.
		Rows.Add (new ExtraStickerRow (input [0], input [1], input [2], input [3], input [4], input [5]));
	}

	public enum rowIds
	{
		ESticker1,
		Esticker2,
		Esticker3,
		Esticker4,
		Esticker5,
		Esticker6,
		Esticker7,
		Esticker8,
		Esticker9,
		Esticker10,
		Esticker11,
		Esticker12,
		Esticker13,
		Esticker14,
		Esticker15,
		Esticker16,
		Esticker17,
		Esticker18,
		Esticker19,
		Esticker20,
		Esticker21,
		Esticker22,
		Esticker23,
		Esticker24,
		Esticker25,
		Esticker26,
		Esticker27,
		Esticker28,
		Esticker29,
	}

	public override void Clear ()
	{
		Rows.Clear ();
	}

	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow result = null;
		try {
			// A null or unknown name throws ArgumentException or a subclass of it. So does an
			// index beyond Rows.Count, and each of these is logged with the same message. For
			// example, "Esticker29" parses to 28, so it needs at least 29 rows in Rows.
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
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public ExtraStickerRow GetRow (rowIds in_RowID)
	{
		ExtraStickerRow result = null;
		try {
			// A cast rowIds value beyond the row count lands in the catch and yields null.
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public ExtraStickerRow GetRow (string in_RowString)
	{
		ExtraStickerRow result = null;
		try {
			result = Rows [(int)System.Enum.Parse (typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			UnityEngine.Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return result;
	}
}
}
