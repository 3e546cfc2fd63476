// Stand-in for Cinemachine: not Cinemachine. The virtual camera is only a component to be found.
using UnityEngine;

namespace Cinemachine;

public class CinemachineVirtualCamera : MonoBehaviour
{
}
