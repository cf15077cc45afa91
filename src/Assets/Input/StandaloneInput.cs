/*
 * Desktop input: the axes read the Horizontal and Vertical input axes, and acceleration is a
 * constant unit vector along x.
 */
using UnityEngine;

namespace Assets.Input
{
    internal class StandaloneInput : AInput
    {
        public override Vector3 Acceleration
        {
            get { return new Vector3(1, 0, 0); }
        }

        public override float AxisX
        {
            get { return UnityEngine.Input.GetAxis("Horizontal"); }
        }

        public override float AxisY
        {
            get { return UnityEngine.Input.GetAxis("Vertical"); }
        }
    }
}
