// Stand-ins for add-on components that the scripts only switch on and off: the HUD radar and two
// camera filters. Empty: nothing is drawn.
using UnityEngine;

public class RadarSystem : MonoBehaviour { }

public class CameraFilterPack_Blur_Focus : MonoBehaviour { }

public class CameraFilterPack_Distortion_Dream2 : MonoBehaviour { }
