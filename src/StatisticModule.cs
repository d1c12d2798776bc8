/*
 * Appends each consultation to statistics.csv in the persistent data folder, as a line of local
 * time, a semicolon and the url.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>Keeps the consultations in statistics.csv</summary>
public class StatisticModule : MonoBehaviour {
    public void RegisterConsultation(string pUrl) {
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "statistics.csv"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ";" + pUrl + "\n");
    }
}
