// Stand-in for the Unity engine (not Unity's code): the components src/ uses. Public fields are the
// serialized state that Instantiate copies; a collider is a box of the size the host sets.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Art is a blank placeholder with a name.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class Rigidbody2D : Component
	{
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		/// <summary>
		/// The Rigidbody2D on the collider's object or on a parent.
		/// </summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform holder = transform; holder != null; holder = holder.parent)
				{
					Rigidbody2D body = holder.GetComponent<Rigidbody2D>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class PolygonCollider2D : Collider2D
	{
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	/// <summary>
	/// The host registers a builder per build index. LoadScene clears the scene and runs the builder
	/// at the end of the frame, or at once outside a frame.
	/// </summary>
	public static class SceneManager
	{
		static System.Collections.Generic.Dictionary<int, System.Action> builders = new System.Collections.Generic.Dictionary<int, System.Action>();
		static Scene active;
		static int? pending;

		public static void Register(int buildIndex, System.Action builder)
		{
			builders[buildIndex] = builder;
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			pending = sceneBuildIndex;
			if (!Engine.inFrame)
			{
				LoadPending();
			}
		}

		internal static void LoadPending()
		{
			if (pending != null)
			{
				active.buildIndex = pending.Value;
				pending = null;
				Engine.Clear();
				builders[active.buildIndex]();
			}
		}
	}
}
