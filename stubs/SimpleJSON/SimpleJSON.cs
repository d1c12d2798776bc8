// Stand-in for the SimpleJSON library: only the members that the project calls, handing on to System.Text.Json.
// A missing key gives null.
using System.Text.Json.Nodes;

namespace SimpleJSON;

public static class JSON {
    public static JSONNode Parse(string aJSON) => JSONNode.Wrap(JsonNode.Parse(aJSON));
}

public class JSONNode {
    private readonly JsonNode mNode;

    private JSONNode(JsonNode pNode) {
        mNode = pNode;
    }

    internal static JSONNode Wrap(JsonNode pNode) => pNode == null ? null : new JSONNode(pNode);

    public JSONNode this[string aKey] => Wrap((mNode as JsonObject)?[aKey]);
    public JSONNode this[int aIndex] => Wrap(mNode.AsArray()[aIndex]);
    public int Count => mNode.AsArray().Count;
    public string Value => mNode.ToString();
    public bool AsBool => mNode.GetValue<bool>();
    public float AsFloat => mNode.GetValue<float>();
    public int AsInt => mNode.GetValue<int>();

    public static implicit operator string(JSONNode d) => d?.Value;
}
