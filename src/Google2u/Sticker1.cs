/*
 * Holds a table of 60 sticker rows. Each row has a name, a sheet, a sprite name, and German and
 * English text. Unlike the rotation tables, no column is converted to a number: every value is
 * stored as trimmed text. AddRowGeneric appends one Sticker1Row per call, and lookups index Rows
 * by a rowIds position. The order of the rowIds members, not the number in a sticker's name,
 * decides which row a name selects.
 */
namespace Google2u
{
using System;

[Serializable]
public class Sticker1Row : IGoogle2uRow
{
	public string _Name;
	public string _Sheet;
	public string _SpriteName;
	public string _German;
	public string _English;

	/// <summary>
	/// The first argument is ignored. The five remaining strings are trimmed and stored unchanged,
	/// so none of them may be null.
	/// </summary>
	public Sticker1Row (string ___EXTRASTICKER_ID, string __Name, string __Sheet, string __SpriteName, string __German, string __English)
	{
		_Name = __Name.Trim ();
		_Sheet = __Sheet.Trim ();
		_SpriteName = __SpriteName.Trim ();
		_German = __German.Trim ();
		_English = __English.Trim ();

	}

	/// <summary>
	/// Counts the five stored fields, which is also the valid index range 0 to 4 for the indexer.
	/// </summary>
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
	/// Index 1 is the sheet text here. Indexes outside 0 to 4 return an empty string.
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
	/// Only the five exact field names match. Anything else, including different case, returns an
	/// empty string.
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

	/// <summary>
	/// Fields appear in declaration order, each followed by a space.
	/// </summary>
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

public class Sticker1 : Google2uComponentBase, IGoogle2uDB
{
	/// <summary>
	/// Sticker_20 sits between Sticker_59 and Sticker_60, matching rowIds. Sticker_1 to Sticker_19
	/// take positions 0 to 18, Sticker_21 takes 19, Sticker_59 takes 57, Sticker_20 takes 58 and
	/// Sticker_60 takes 59.
	/// </summary>
	public string[] rowNames = new string[]{
"Sticker_1",
"Sticker_2",
"Sticker_3",
"Sticker_4",
"Sticker_5",
"Sticker_6",
"Sticker_7",
"Sticker_8",
"Sticker_9",
"Sticker_10",
"Sticker_11",
"Sticker_12",
"Sticker_13",
"Sticker_14",
"Sticker_15",
"Sticker_16",
"Sticker_17",
"Sticker_18",
"Sticker_19",
"Sticker_21",
"Sticker_22",
"Sticker_23",
"Sticker_24",
"Sticker_25",
"Sticker_26",
"Sticker_27",
"Sticker_28",
"Sticker_29",
"Sticker_30",
"Sticker_31",
"Sticker_32",
"Sticker_33",
"Sticker_34",
"Sticker_35",
"Sticker_36",
"Sticker_37",
"Sticker_38",
"Sticker_39",
"Sticker_40",
"Sticker_41",
"Sticker_42",
"Sticker_43",
"Sticker_44",
"Sticker_45",
"Sticker_46",
"Sticker_47",
"Sticker_48",
"Sticker_49",
"Sticker_50",
"Sticker_51",
"Sticker_52",
"Sticker_53",
"Sticker_54",
"Sticker_55",
"Sticker_56",
"Sticker_57",
"Sticker_58",
"Sticker_59",
"Sticker_20",
"Sticker_60",
};

	public System.Collections.Generic.List<Sticker1Row> Rows = new System.Collections.Generic.List<Sticker1Row>();

	public override void AddRowGeneric (System.Collections.Generic.List<string> input)
	{
		// Cells are passed in column order, and input[0] is the ID the row constructor discards.
		// Fewer than six cells throws.
		Rows.Add (new Sticker1Row (input [0], input [1], input [2], input [3], input [4], input [5]));
	}

	/// <summary>
	/// Each member's numeric value is its position in Rows, so reordering members changes which row
	/// every name returns.
	/// </summary>
	public enum rowIds
	{
		Sticker_1,
		Sticker_2,
		Sticker_3,
		Sticker_4,
		Sticker_5,
		Sticker_6,
		Sticker_7,
		Sticker_8,
		Sticker_9,
		Sticker_10,
		Sticker_11,
		Sticker_12,
		Sticker_13,
		Sticker_14,
		Sticker_15,
		Sticker_16,
		Sticker_17,
		Sticker_18,
		Sticker_19,
		Sticker_21,
		Sticker_22,
		Sticker_23,
		Sticker_24,
		Sticker_25,
		Sticker_26,
		Sticker_27,
		Sticker_28,
		Sticker_29,
		Sticker_30,
		Sticker_31,
		Sticker_32,
		Sticker_33,
		Sticker_34,
		Sticker_35,
		Sticker_36,
		Sticker_37,
		Sticker_38,
		Sticker_39,
		Sticker_40,
		Sticker_41,
		Sticker_42,
		Sticker_43,
		Sticker_44,
		Sticker_45,
		Sticker_46,
		Sticker_47,
		Sticker_48,
		Sticker_49,
		Sticker_50,
		Sticker_51,
		Sticker_52,
		Sticker_53,
		Sticker_54,
		Sticker_55,
		Sticker_56,
		Sticker_57,
		Sticker_58,
		Sticker_59,
		Sticker_20,
		Sticker_60,
	}

	public override void Clear ()
	{
		Rows.Clear ();
	}

	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow result = null;
		try {
			// Enum.Parse maps "Sticker_20" to 58, so Rows must hold at least 59 rows for it to
			// succeed. Unknown or null names, and indexes past the end of Rows, are all caught as
			// ArgumentException, logged, and return null.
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
			// A value at or beyond Rows.Count throws ArgumentOutOfRangeException, which is logged
			// before null is returned.
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public Sticker1Row GetRow (rowIds in_RowID)
	{
		Sticker1Row result = null;
		try {
			result = Rows [(int)in_RowID];
		} catch (System.ArgumentOutOfRangeException e) {
			UnityEngine.Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return result;
	}

	public Sticker1Row GetRow (string in_RowString)
	{
		Sticker1Row result = null;
		try {
			// Also accepts a numeric string such as "19", which selects the Sticker_21 row.
			result = Rows [(int)System.Enum.Parse (typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			UnityEngine.Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return result;
	}
}
}
