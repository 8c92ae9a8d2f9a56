// Stand-in for Unity's built-in components: colliders, renderer, audio, animation, particles, navigation, camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	// a trigger sphere at its transform's position
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// a blank placeholder with a name
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		// the player loop shows the clip's name on the screen
		public void PlayOneShot(AudioClip clip) { Player.sounds.Add(clip.name); }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public bool IsPlaying(string name) { return playing == name; }
		public void Play(string animation) { playing = animation; }
		public void CrossFade(string animation, float fadeLength = 0.3f) { playing = animation; }
		public void Blend(string animation, float targetWeight, float fadeLength) { playing = animation; }
		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (var s in states)
				a.states[s.Key] = new AnimationState { speed = s.Value.speed };
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		// nothing is drawn here
		public void Play() { }
	}

	// walks its object straight toward the destination
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		bool stopped;
		public void Stop() { stopped = true; }
		void Update()
		{
			if (stopped)
				return;
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
		}
	}

	// a plain top-down view of orthographicSize world units above and below the point it looks at
	public class Camera : Behaviour
	{
		public float orthographicSize = 8;
		public static Camera main { get { GameObject o = GameObject.FindWithTag("MainCamera"); return o ? o.GetComponent<Camera>() : null; } }
		Vector3 center
		{
			get
			{
				Vector3 p = transform.position, f = transform.forward;
				return f.y < -1e-5f ? p + f * (p.y / -f.y) : p;
			}
		}
		float scale { get { return Screen.height / (2 * orthographicSize); } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = center;
			return new Vector3(Screen.width / 2f + (position.x - c.x) * scale, Screen.height / 2f + (position.z - c.z) * scale, transform.position.y - position.y);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = center;
			return new Ray(new Vector3(c.x + (position.x - Screen.width / 2f) / scale, transform.position.y, c.z + (position.y - Screen.height / 2f) / scale), -Vector3.up);
		}
	}
}
