using UnityEngine;

/// <summary>The place of the kiosk on the map</summary>
public class YouAreHerePOI : MonoBehaviour {
    public Vector3 WorldCoordinates => transform.localPosition;
}
