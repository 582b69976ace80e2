// Stand-in for the ex2D sprite plug-in: atlases of frame names, sprites and sprite fonts that hold values and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : Object
{
    public List<string> names = new List<string>();

    /// <summary>The name's index, or -1.</summary>
    public int GetIndexByName(string name) { return names.IndexOf(name); }
}

public class exSprite : MonoBehaviour
{
    public exAtlas atlas;
    public int index = -1;
    public Color color = Color.white;

    public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
    {
        this.atlas = atlas;
        this.index = index;
    }
}

public class exSpriteFont : MonoBehaviour
{
    public string text = "";
    public Color topColor = Color.white;
    public Color botColor = Color.white;
}
