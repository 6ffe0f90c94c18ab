// Stand-in for the Unity engine (not Unity itself): the type hierarchy of the engine classes the scripts use.
// Each type is partial; its members live in the file of the part that owns it (Core/, Math/, Physics/, Media/).
using System;
using System.Collections;

namespace UnityEngine
{
	public partial class Object { }
	public sealed partial class GameObject : Object { }
	public partial class Component : Object { }
	public partial class Behaviour : Component { }
	public partial class MonoBehaviour : Behaviour { }
	public partial class ScriptableObject : Object { }
	public partial class Transform : Component, IEnumerable { }
	public sealed partial class RectTransform : Transform { }

	public partial class YieldInstruction { }
	public sealed partial class WaitForSeconds : YieldInstruction { }
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public sealed partial class WaitForFixedUpdate : YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction { }
	public partial class AsyncOperation : YieldInstruction { }
	public abstract partial class CustomYieldInstruction : IEnumerator { }

	// Physics, input and camera (Physics/)
	public partial class Collider : Component { }
	public partial class BoxCollider : Collider { }
	public partial class SphereCollider : Collider { }
	public partial class MeshCollider : Collider { }
	public partial class CapsuleCollider : Collider { }
	public partial class CharacterController : Collider { }
	public partial class Rigidbody : Component { }
	public partial class PhysicMaterial : Object { }
	public partial class Collision { }
	public partial struct RaycastHit { }
	public partial struct Touch { }
	public partial class Camera : Behaviour { }
	public sealed partial class NavMeshAgent : Behaviour { }
	public static partial class Physics
	{
		/// <summary>Called by the player loop once a frame: trigger and collision messages.</summary>
		internal static void EngineFrame() { OnEngineFrame(); }
		static partial void OnEngineFrame();
	}
	public static partial class Input
	{
		/// <summary>Called by the player loop at the start of each frame: key/button transitions, OnMouse* messages.</summary>
		internal static void EngineFrame() { OnEngineFrame(); }
		static partial void OnEngineFrame();
	}

	// Rendering, media, assets, storage and network (Media/)
	public partial class Renderer : Component { }
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { }
	public partial class LineRenderer : Renderer { }
	public partial class TrailRenderer : Renderer { }
	public partial class ParticleRenderer : Renderer { }
	public partial class Material : Object { }
	public sealed partial class Shader : Object { }
	public partial class Texture : Object { }
	public sealed partial class Texture2D : Texture { }
	public sealed partial class RenderTexture : Texture { }
	public sealed partial class WebCamTexture : Texture { }
	public sealed partial class Font : Object { }
	public sealed partial class Mesh : Object { }
	public sealed partial class MeshFilter : Component { }
	public sealed partial class Light : Behaviour { }
	public sealed partial class AudioSource : Behaviour { }
	public sealed partial class AudioClip : Object { }
	public sealed partial class AudioListener : Behaviour { }
	public sealed partial class Animator : Behaviour { }
	public sealed partial class Animation : Behaviour, IEnumerable { }
	public sealed partial class AnimationState { }
	public sealed partial class AnimationClip : Object { }
	public partial struct AnimatorStateInfo { }
	public partial class ParticleEmitter : Component { }
	public sealed partial class ParticleAnimator : Component { }
	public sealed partial class ParticleSystem : Component { }
	public partial class TextAsset : Object { }
	public sealed partial class AssetBundle : Object { }
	public sealed partial class WWW : CustomYieldInstruction, IDisposable { }
	public sealed partial class WWWForm { }
	public sealed partial class GUIStyle { }
	public sealed partial class GUIContent { }
	public partial class GUITexture : Behaviour { }
	public partial class GUIText : Behaviour { }
	public partial struct WebCamDevice { }

	// Value types (Math/)
	public partial struct Vector2 { }
	public partial struct Vector3 { }
	public partial struct Vector4 { }
	public partial struct Quaternion { }
	public partial struct Color { }
	public partial struct Color32 { }
	public partial struct Rect { }
	public partial struct Ray { }
	public partial struct Plane { }
	public partial struct Bounds { }
	public partial struct Matrix4x4 { }
	public partial struct LayerMask { }
}

namespace UnityEngine.UI
{
	public partial class Text : MonoBehaviour { }
}
