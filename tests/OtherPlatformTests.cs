/*
 * Exercises components that sit outside the PluginManager backends, each built on its own game
 * object: the editor test video, the Fiksu initializer, MeshMaster and TextureOperations. Each
 * test drives its component directly and checks the objects, Android calls or mesh data that it
 * produces.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Classes of other platforms, unjoined but working when called.
/// </summary>
public class OtherPlatformTests : EngineTest
{
	[Fact]
	public void TestVideoPlaneComesUpAndItsCloseButtonCancels()
	{
		GameObject plane = new GameObject("Plane", typeof(PlayTestVideoScript));
		// The plane is registered at the asset path the video script loads from, so showing a
		// video can create it.
		EngineHost.RegisterAsset("Assets/Scripts/ValvitixUtils/PluginManager/EditorPlatform/TestVideo/Plane.prefab", plane);
		InitializeTestVideoScript video = new GameObject("TestVideo").AddComponent<InitializeTestVideoScript>();
		int canceled = 0;
		video.VideoWatchingCaneceledEvent += () => canceled++;
		video.Initialize(null, new string[0]);

		video.ShowVideoForCoin();
		// The plane appears after one frame. Pressing its "X" button raises the cancel event once
		// and removes the plane.
		EngineHost.Frame();
		Assert.NotNull(Object.FindObjectOfType(typeof(PlayTestVideoScript)));

		Press("X");
		Assert.Equal(1, canceled);
		Assert.Null(Object.FindObjectOfType(typeof(PlayTestVideoScript)));
	}

	[Fact]
	public void FiksuInitializesOnlyOnAndroid()
	{
		// Off Android no Java call is made; on Android a single initialize call goes to the named
		// binding class.
		Fiksu.init();
		Assert.Empty(EngineHost.AndroidCalls);

		EngineHost.Platform = RuntimePlatform.Android;
		Fiksu.init();
		AndroidCall call = Assert.Single(EngineHost.AndroidCalls);
		Assert.Equal("com.valvitix.fiksuplugin.FiksuUnityBinding", call.ClassName);
		Assert.Equal("initialize", call.Method);
	}

	[Fact]
	public void MeshMasterMapsTheQuadAndMakesItPixelPerfectInTheEditor()
	{
		Camera cam = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
		GameObject quad = new GameObject("Quad", typeof(MeshFilter), typeof(Renderer));
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[6];
		quad.GetComponent<MeshFilter>().mesh = mesh;
		quad.renderer.sharedMaterial.mainTexture = new Texture2D(512, 384);
		MeshMaster master = quad.AddComponent<MeshMaster>();
		master.mainCamera = cam;
		master.pixelPerfect = true;

		// One frame lets MeshMaster run. The last uv becomes (1,1), and the scale keeps a height
		// of 5 while the width follows the texture's 512/384 = 1024/768 ratio, about 6.67.
		EngineHost.Frame();

		Assert.Equal(new Vector2(1f, 1f), mesh.uv[5]);
		Assert.Equal(new Vector3(5f * 1024f / 768f, 5f, 1f), quad.transform.localScale);
	}

	[Fact]
	public void TextureOperationsBuildsTheSmallBannerQuad()
	{
		TextureOperations ops = new GameObject("TextureOperations").AddComponent<TextureOperations>();
		EngineHost.Frame();

		MeshFilter filter = ops.CreateMeshFilterOfType(TextureOperations.GraphicsComponent.SmallBanner);
		Assert.True(filter.gameObject != null);
		Mesh mesh = filter.mesh;
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh.triangles);
		Assert.Equal(new Vector2(0f, 0.375f), mesh.uv1[3]);
		// Moving the uvs by an offset changes the array in place and returns the same array, so
		// uv[3] goes from 0.375 to 0.875.
		Assert.Equal(new Vector2(1f, 0.325f), TextureOperations.TilingToAtlasElementOfType(TextureOperations.GraphicsComponent.SmallBanner));
		Vector2[] uv = mesh.uv;
		Assert.Same(uv, TextureOperations.MoveUvByOffset(uv, new Vector2(0f, 0.5f)));
		Assert.Equal(new Vector2(0f, 0.875f), uv[3]);
	}
}
