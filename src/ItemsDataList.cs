/*
 * Loads item definitions from a CSV file and makes them available by numeric id. Parse maps one
 * row of fields, in a fixed column order, to an ItemsData and adds it to a dictionary.
 * GetItemsData then looks items up there.
 */
using System;
using System.Collections.Generic;


public class ItemsDataList : CSVParser
{
	private string _baseFileName;
	private Dictionary<int,ItemsData> _itemsDataMap = new Dictionary<int,ItemsData>();  

	public ItemsDataList (string fileName)
	{
		_baseFileName = fileName;
	}

	public override void Load ()
	{
		LoadFile(_baseFileName);
	}

	/// <summary>
	/// Accepts every key.
	/// </summary>
	public override bool VarifyKey (string keyValue)
	{
		return true;
	}

	/// <summary>
	/// Expects at least eleven fields in this order. A shorter row throws IndexOutOfRangeException,
	/// and a non-numeric field in an int column throws FormatException.
	/// </summary>
	public override void Parse (string[] inputData)
	{
		int index = 0;
		ItemsData itemsdata = new ItemsData ();
		itemsdata.id               = Convert.ToInt32  (inputData[index++]);
        itemsdata.name             = (inputData[index++]);
		itemsdata.defense          = Convert.ToInt32  (inputData[index++]);
		itemsdata.attack           = Convert.ToInt32  (inputData[index++]);
		itemsdata.magic            = Convert.ToInt32  (inputData[index++]);
		itemsdata.lucky            = Convert.ToInt32  (inputData[index++]);
		itemsdata.critical         = Convert.ToInt32  (inputData[index++]);
		itemsdata.coin             = Convert.ToInt32  (inputData[index++]);
		itemsdata.type             = (inputData[index++]);
		itemsdata.material         = (inputData[index++]);
		itemsdata.stage_type       = Convert.ToInt32  (inputData[index++]);

		// Dictionary.Add throws ArgumentException on a duplicate id.
		_itemsDataMap.Add (itemsdata.id, itemsdata);

	}

	/// <summary>
	/// Returns false when the id is not loaded; itemsdata is then left at its default value.
	/// </summary>
	public bool GetItemsData(int itemUID, out ItemsData itemsdata)
	{
		if (!_itemsDataMap.TryGetValue (itemUID, out itemsdata)) 
		{
			return false;
		}

		return true;
	}

}
