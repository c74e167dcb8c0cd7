// Stand-in for Unity's Standard Assets third-person rider: the scripts only switch these on and off
// (src/AI.cs, GamePlay.Initializ), so they hold no behaviour of their own.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
    }

    public class ThirdPersonUserControl : MonoBehaviour
    {
    }
}
