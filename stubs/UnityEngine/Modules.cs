// Stand-in for the Unity engine: UI components, scene loading, web requests and navigation agents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>A load is done the next frame: the scene's own objects are destroyed and the active
	/// scene takes the name (scenes themselves are not written).</summary>
	public static class SceneManager
	{
		static string active = string.Empty, pending;
		static AsyncOperation operation;

		internal static void Clear() { active = string.Empty; pending = null; }

		internal static void LoadPending()
		{
			if (pending == null) return;
			foreach (GameObject go in Host.objects.ToArray()) Object.Destroy(go);
			active = pending;
			pending = null;
			operation.isDone = true;
		}

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			pending = sceneName;
			return operation = new AsyncOperation();
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	/// <summary>A real HTTP request run beside the frames, through the http_proxy setting when set.</summary>
	public class UnityWebRequest : IDisposable
	{
		readonly HttpRequestMessage request;

		public DownloadHandler downloadHandler { get; private set; }
		public long responseCode { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return responseCode >= 400; } }

		UnityWebRequest(HttpRequestMessage request)
		{
			this.request = request;
			downloadHandler = new DownloadHandler();
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri)); }

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.fields) });
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var operation = new UnityWebRequestAsyncOperation();
			Task.Run(async () =>
			{
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
				try
				{
					// The fixed 10-second timeout is this stub's own; Unity's UnityWebRequest has
					// no timeout by default.
					using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						responseCode = (long)response.StatusCode;
						downloadHandler.text = await response.Content.ReadAsStringAsync();
					}
				}
				catch (Exception)
				{
					isNetworkError = true;
				}
				operation.isDone = true;
			});
			return operation;
		}

		public void Dispose() { request.Dispose(); }
	}
}

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}
}

namespace UnityEngine.AI
{
	/// <summary>Each frame moves toward its destination at speed until within stoppingDistance, turning
	/// toward its movement at angularSpeed degrees a second.</summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3? destination;
		/// <summary>
		/// The agent goes in a straight line toward its destination, ignoring the NavMesh,
		/// obstacles and acceleration. Unity plans a path over the NavMesh instead.
		/// </summary>
		public float speed = 3.5f, stoppingDistance, angularSpeed = 120f;
		public Vector3 velocity { get; private set; }

		public bool SetDestination(Vector3 target)
		{
			// This stub always returns true, while Unity returns false when the path request
			// fails.
			destination = target;
			return true;
		}

		internal static void StepAll(float dt)
		{
			foreach (NavMeshAgent a in Host.Active<NavMeshAgent>())
			{
				Vector3 from = a.transform.position;
				if (a.enabled && a.destination.HasValue && Vector3.Distance(from, a.destination.Value) > a.stoppingDistance)
					a.transform.position = Vector3.MoveTowards(from, a.destination.Value, a.speed * dt);
				a.velocity = (a.transform.position - from) / dt;
				Vector3 run = new Vector3(a.velocity.x, 0, a.velocity.z);
				if (run != Vector3.zero)
					a.transform.rotation = Quaternion.RotateTowards(a.transform.rotation, Quaternion.LookRotation(run), a.angularSpeed * dt);
			}
		}
	}
}
