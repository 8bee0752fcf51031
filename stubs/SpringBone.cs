// Plain stand-in for the SpringBone bone physics asset (UnityChan): holds only whether the bone is
// driven by animation.
using UnityEngine;

namespace UnityChan
{
    public class SpringBone : MonoBehaviour
    {
        public bool isAnimated;
    }
}
