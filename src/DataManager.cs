using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;

/// <summary>The tree of the kiosk's data, read from StreamingAssets/arbo.json</summary>
public class DataManager {
    private static DataManager sInstance;

    private readonly Dictionary<string, DataNode> mNodes = new Dictionary<string, DataNode>();

    public static DataManager GetInstance() {
        return sInstance;
    }

    public static void Load() {
        sInstance = new DataManager();
        sInstance.Add(JSON.Parse(Utils.ReadStreamingAsset("arbo.json")), "");
    }

    /// <summary>Adds the nodes of the array pJson, and those below them, under pParentUrl</summary>
    private List<DataNode> Add(JSONNode pJson, string pParentUrl) {
        List<DataNode> lNodes = new List<DataNode>();
        for (int i = 0; pJson != null && i < pJson.Count; i++) {
            DataNode lNode = new DataNode(pJson[i], pParentUrl + "/" + pJson[i]["name"].Value);
            mNodes[lNode.Url] = lNode;
            lNode.Children.AddRange(Add(pJson[i]["children"], lNode.Url));
            lNodes.Add(lNode);
        }
        return lNodes;
    }

    /// <summary>The node of pUrl, with or without its leading "/"; null when there is none</summary>
    public DataNode GetNode(string pUrl) {
        mNodes.TryGetValue(pUrl.StartsWith("/") ? pUrl : "/" + pUrl, out DataNode lNode);
        return lNode;
    }

    public List<DataNode> GetNodeAndChildren(string pUrl) {
        List<DataNode> lNodes = new List<DataNode> { GetNode(pUrl) };
        for (int i = 0; i < lNodes.Count; i++) {
            lNodes.AddRange(lNodes[i].Children);
        }
        return lNodes;
    }
}

/// <summary>A node of the data: a menu, a fiche or a line</summary>
public class DataNode {
    public string Name { get; }
    public string Url { get; }
    public Behaviour Behaviour { get; }
    public MapObject MapObject { get; }
    public List<DataNode> Children { get; } = new List<DataNode>();

    public DataNode(JSONNode pJson, string pUrl) {
        Name = pJson["name"];
        Url = pUrl;
        Behaviour = new Behaviour(pJson["template"], pJson["modules"] ?? JSON.Parse("{}"));
        JSONNode lMap = pJson["map"];
        if (lMap?["track"] != null) {
            MapObject = new Track(lMap["group"], Enumerable.Range(0, lMap["track"].Count).Select(i => MapObject.ToVector(lMap["track"][i])).ToList());
        }
        else if (lMap != null) {
            MapObject = new MapObject(lMap["group"], MapObject.ToVector(lMap["position"]));
        }
    }
}

/// <summary>How a node is shown: its menu's template and its modules</summary>
public record Behaviour(string MainTemplate, JSONNode ModulesNode);

/// <summary>The place of a node on the map</summary>
public record MapObject(string Group, Vector3 WorldCoordinates) {
    public static Vector3 ToVector(JSONNode pArray) {
        return new Vector3(pArray[0].AsFloat, pArray[1].AsFloat, pArray[2].AsFloat);
    }
}

/// <summary>A line on the map, placed at its first point</summary>
public record Track(string Group, List<Vector3> Points) : MapObject(Group, Points[0]);
