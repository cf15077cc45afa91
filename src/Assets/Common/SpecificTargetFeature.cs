/*
 * Applies the inherited SpecificFeature action when the current GameMode.Target is listed in
 * IfTargetIsIn.
 */
using System.Linq;
using Assets.Props.Init;

namespace Assets.Common
{
	public class SpecificTargetFeature : SpecificFeature
	{
		public GameMode.TargetGroups[] IfTargetIsIn;

		protected override bool CheckCondition()
		{
			return IfTargetIsIn.Contains (GameMode.Target);
		}
	}
}
