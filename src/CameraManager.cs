using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>What the camera is doing</summary>
public enum CamMode {
    Basic,
    GoTo,
    AlignWithTrack,
}

/// <summary>The camera above the map</summary>
public class CameraManager : MonoBehaviour {
    public const float cGoToDuration = 1f;

    public float minAltitudeAboveTerrain = 100;
    public float maxAltitude = 3000;

    /// <summary>The camera stands at its start</summary>
    public bool alignmentCompleted;

    public CamMode Mode { get; private set; }

    private void Awake() {
        alignmentCompleted = true;
    }

    public Vector3 CenteringCoordsOn(Vector3 pCoords, float pAltitude) {
        return new Vector3(pCoords.x, pAltitude, pCoords.z);
    }

    /// <summary>The position above the centre of pPoints, high enough to show them all</summary>
    public Vector3 CenteringCoordsOn(List<Vector3> pPoints) {
        float lMinX = pPoints.Min(p => p.x), lMaxX = pPoints.Max(p => p.x), lMinZ = pPoints.Min(p => p.z), lMaxZ = pPoints.Max(p => p.z);
        float lAltitude = Math.Clamp(pPoints.Max(p => p.y) + Math.Max(lMaxX - lMinX, lMaxZ - lMinZ), minAltitudeAboveTerrain, maxAltitude);
        return new Vector3((lMinX + lMaxX) / 2, lAltitude, (lMinZ + lMaxZ) / 2);
    }

    /// <summary>Moves the camera to pPosition (keeping its x unless moveX), then sets pMode</summary>
    public void GoTo(Vector3 pPosition, bool moveX, CamMode pMode, bool instant = false) {
        if (!moveX) {
            pPosition.x = transform.localPosition.x;
        }
        if (instant) {
            transform.localPosition = pPosition;
            Mode = pMode;
        }
        else {
            StartCoroutine(Moving(pPosition, pMode));
        }
    }

    private IEnumerator Moving(Vector3 pPosition, CamMode pMode) {
        Mode = CamMode.GoTo;
        Vector3 lFrom = transform.localPosition;
        for (float lTime = 0; lTime < cGoToDuration; lTime += Time.deltaTime) {
            transform.localPosition = Vector3.Lerp(lFrom, pPosition, lTime / cGoToDuration);
            yield return null;
        }
        transform.localPosition = pPosition;
        Mode = pMode;
    }
}
