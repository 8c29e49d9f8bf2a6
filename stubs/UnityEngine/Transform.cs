// Stand-in for the Unity 4 engine (UnityEngine): Transform, a plain parent chain of position,
// rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 local = parent.rotation.inverse * (value - parent.position);
				Vector3 s = parent.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// <summary>Turns about a local axis; the angle is in degrees.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			// The options argument is ignored: every object is messaged with DontRequireReceiver,
			// so no missing-receiver report appears, whereas Unity reports one under
			// RequireReceiver.
			foreach (GameObject go in gameObject.Tree(false)) go.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
