// Stand-in for the Unity 4 engine (UnityEngine): renderers, materials and textures. Nothing is drawn;
// a renderer is visible while it is enabled and its object active.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>The bytes the texture was made from (stand-in only).</summary>
		public readonly byte[] bytes;
		public Texture2D(byte[] bytes) { this.bytes = bytes; }
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		internal Texture GetTexture(string propertyName) { Texture t; textures.TryGetValue(propertyName, out t); return t; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
}
