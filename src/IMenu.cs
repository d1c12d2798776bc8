using System.Collections;
using UnityEngine;

/// <summary>A menu, described by its style and data entries</summary>
public interface IMenu<TStyle, TData> where TStyle : InfosEnum where TData : InfosEnum {
    void Init(DataNode pNode);

    IEnumerator OnOpen();

    /// <summary>Closes the menu, and destroys it</summary>
    IEnumerator OnClose();
}

/// <summary>A menu that can be laid again for another size</summary>
public interface IResizable {
    IEnumerator Resize(Vector2 pSize, float pDuration);
}
