using UnityEngine;

/// <summary>The mobility module: its presence opens the transport fiches' lines on the map</summary>
public class MobilityModule : MonoBehaviour {
}
