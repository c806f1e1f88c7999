using UnityEngine;

namespace Player
{
	/// <summary>Builds level 1 as its scene would hold it.</summary>
	public static class Level1
	{
		public static void Build()
		{
		}
	}
}
