using UnityEngine;

namespace Player
{
	/// <summary>Builds level 0 as its scene would hold it.</summary>
	public static class Level0
	{
		public static void Build()
		{
		}
	}
}
