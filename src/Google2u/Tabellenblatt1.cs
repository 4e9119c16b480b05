/*
 * Holds a table of five rows with the same text-only layout as Sticker1Row: name, sheet, sprite
 * name, and German and English text. AddRowGeneric appends one Tabellenblatt1Row per list of cell
 * strings. GetRow and GetGenRow map a rowIds value, or a parsed name, straight to a position in
 * Rows. Lookups log through Unity and return null when the name or position is invalid.
 */
namespace Google2u
{
using System;

[Serializable]
public class Tabellenblatt1Row : IGoogle2uRow
{
	public string _Name;
	public string _Sheet;
	public string _SpriteName;
	public string _German;
	public string _English;

	/// <summary>
	/// The ID argument is not kept. Each remaining string is trimmed, so a null argument throws.
	/// </summary>
	public Tabellenblatt1Row (string __EXTRASTICKER_ID, string __Name, string __Sheet, string __SpriteName, string __German, string __English)
	{
		_Name = __Name.Trim ();
		_Sheet = __Sheet.Trim ();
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
	/// Returns the fields in declaration order for indexes 0 to 4, and an empty string for any
	/// other index.
	/// </summary>
	public string GetStringDataByIndex (int index)
	{
		string result = string.Empty;
		switch (index) {
		case 0:
			result = _Name.ToString ();
			break;
		case 1:
			result = _Sheet.ToString ();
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
	/// Exact, case-sensitive field names only. Others yield an empty string.
	/// </summary>
	public string GetStringData (string colID)
	{
		string result = string.Empty;
		switch (colID) {
		case "_Name":
			result = _Name.ToString ();
			break;
		case "_Sheet":
			result = _Sheet.ToString ();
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
		result += "{_Sheet : " + _Sheet.ToString () + "} ";
		result += "{_SpriteName : " + _SpriteName.ToString () + "} ";
		result += "{_German : " + _German.ToString () + "} ";
		result += "{_English : " + _English.ToString () + "} ";
		return result;
	}
}

public class Tabellenblatt1 : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Parallel to rowIds: ESticker1 is position 0 and Esticker5 is position 4. The first name uses
	/// a capital S, unlike the rest.
	/// </summary>
	public string[] rowNames = new string[]{
"ESticker1",
"Esticker2",
"Esticker3",
"Esticker4",
"Esticker5",
};

	public System.Collections.Generic.List<Tabellenblatt1Row> Rows = new System.Collections.Generic.List<Tabellenblatt1Row>();

	public override void AddRowGeneric (System.Collections.Generic.List<string> input)
	{
		// Expects six cells with the ID first. The constructor drops that ID.
		Rows.Add (new Tabellenblatt1Row (input [0], input [1], input [2], input [3], input [4], input [5]));
	}

	public enum rowIds
	{
		ESticker1,
		Esticker2,
		Esticker3,
		Esticker4,
		Esticker5,
	}

	public override void Clear ()
	{
		Rows.Clear ();
	}

	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow result = null;
		try {
			// Enum.Parse is case-sensitive, so "Esticker1" fails. Out-of-range indexes are caught
			// by the same ArgumentException handler, logged with this message, and return null.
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

	public Tabellenblatt1Row GetRow (rowIds in_RowID)
	{
		Tabellenblatt1Row result = null;
		try {
			// With fewer rows than the value, for example Esticker5 (4) with four rows loaded, the
			// catch logs and null is returned.
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public Tabellenblatt1Row GetRow (string in_RowString)
	{
		Tabellenblatt1Row result = null;
		try {
			result = Rows [(int)System.Enum.Parse (typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			UnityEngine.Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return result;
	}
}
}
