/*
 * Triggers the inherited SpecificFeature action only when the current GameMode.Version appears in
 * the IfVersionIsIn array set on the component.
 */
using System.Linq;
using Assets.Props.Init;

namespace Assets.Common
{
    public class SpecificVersionFeature : SpecificFeature
    {
        public GameMode.Versions[] IfVersionIsIn;

        protected override bool CheckCondition()
        {
            return IfVersionIsIn.Contains(GameMode.Version);
        }
    }
}
