// Stand-in for Fungus, the story flowchart kit: a flowchart records the blocks it is asked to
// run; their commands are scene data and are not part of this stand-in.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
	public class Flowchart : MonoBehaviour
	{
		public List<string> executedBlocks = new List<string> ();

		public bool ExecuteBlock (string blockName)
		{
			executedBlocks.Add (blockName);
			return true;
		}
	}
}
