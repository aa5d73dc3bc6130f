/*
 * Reads skill rows from a CSV file into a dictionary keyed by skill id and serves lookups by that
 * id. Parse builds one record from each row it receives and stores it, and GetSkillsData reads the
 * stored records back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SkillsDataList : CSVParser
{	
	string _baseFileName;
	Dictionary<int, SkillsData> _skillsDataMap = new Dictionary<int, SkillsData>();
	public SkillsDataList(string fileName)
	{
		_baseFileName = fileName;
	}
	
	public override void Load()
	{
		LoadFile( _baseFileName);
	}

	/// <summary>
	/// Accepts every key, so no row is filtered out here.
	/// </summary>
	public override bool VarifyKey( string keyValue )
	{    
		return true;
	}

	/// <summary>
	/// Columns are read in this fixed order; float.Parse reads the file's dot decimals in any culture.
	/// </summary>
	public override void Parse( string[] inputData )
	{
		int i = 0;
		SkillsData data = new SkillsData();
		// Convert.ToInt32 throws on non-numeric text.
		data.id			    = Convert.ToInt32( inputData[i++] );
		data.attack 	    = Convert.ToInt32( inputData[i++] );
		data.main 		    = inputData[i++];
		data.coin 		    = Convert.ToInt32( inputData[i++] );
		data.skill_id       = Convert.ToInt32( inputData[i++] );
		data.fire_position  = float.Parse( inputData[i++], System.Globalization.CultureInfo.InvariantCulture );
		data.stage_type     = Convert.ToInt32( inputData[i++] );
		
		// Dictionary.Add throws on a duplicate id, so each id may appear only once.
		_skillsDataMap.Add( data.id, data );
	}

	public bool    GetSkillsData(int skillsUID, out SkillsData skillsdata)
	{
		// On a miss, TryGetValue sets skillsdata to its default value, and the requested id is
		// logged as a warning.
		if (_skillsDataMap.TryGetValue(skillsUID, out skillsdata) == false)
		{
			Debug.LogWarning("스테이지 정보 없음" + skillsUID);
			return false;	
		}
		return true;
	}
}
