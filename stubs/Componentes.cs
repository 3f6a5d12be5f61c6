// Stand-in for the Unity engine's built-in components that the game uses: Rigidbody2D (moved
// by gravity each physics step), Collider2D, Collision2D, Animator (parameters only, no clips)
// and AudioSource (whether it plays).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float gravityScale = 1f;
		public Vector2 velocity;
		private Vector2 fuerza;

		/// <summary>The force acts over the next physics step: force / mass over one step.</summary>
		public void AddForce(Vector2 f) { fuerza = new Vector2(fuerza.x + f.x, fuerza.y + f.y); }

		internal void Paso(float dt)
		{
			if (dt <= 0f) return;
			velocity = new Vector2(velocity.x + fuerza.x / mass * Motor.Paso, velocity.y + fuerza.y / mass * Motor.Paso - 9.81f * gravityScale * dt);
			fuerza = Vector2.zero;
			transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0f);
		}
	}

	public class Collider2D : Component { }

	public class Collision2D
	{
		public Collider2D collider;
	}

	public struct AnimatorStateInfo
	{
		internal string estado;
		public bool IsName(string nombre) { return estado == nombre; }
	}

	public class Animator : Component
	{
		private Dictionary<string, object> parametros = new Dictionary<string, object>();
		public void SetBool(string nombre, bool valor) { parametros[nombre] = valor; }
		public void SetInteger(string nombre, int valor) { parametros[nombre] = valor; }
		public void SetTrigger(string nombre) { parametros[nombre] = true; }
		public bool GetBool(string nombre) { return parametros.TryGetValue(nombre, out object v) && v is bool b && b; }
		/// <summary>There are no clips here, so the state names no state.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int capa) { return new AnimatorStateInfo(); }
		internal override void TrasCopiar() { parametros = new Dictionary<string, object>(parametros); }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float retardo) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
}
