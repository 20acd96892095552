// Stand-in for tk2d (2D Toolkit), a sprite renderer: it keeps what the game sets on its sprites and text
// meshes; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : Component {
	public Color color = Color.white;
	public string spriteName;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite {
	public Vector2 dimensions;
}

public class tk2dTextMesh : Component {
	public string text;
}
