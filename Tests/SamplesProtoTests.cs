using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SamplesProtoTests
{
	static string Score()
	{
		return GameObject.Find("CurrentScore").guiText.text;
	}

	// Holds the button for the first `hold` frames of `frames`: the hero's layer-1 clips in the order they began.
	static List<string> Play(string button, int hold, int frames, out bool shook)
	{
		Animation hero = GameObject.Find("Hero").animation;
		Animation cam = GameObject.Find("Main Camera").animation;
		List<string> began = new List<string>();
		HashSet<AnimationState> seen = new HashSet<AnimationState>();
		shook = false;
		for (int i = 0; i < frames; i++)
		{
			Input.SetButton(button, i < hold);
			EngineHost.Frame();
			foreach (AnimationState state in hero)
			{
				if (state.enabled && state.layer == 1 && seen.Add(state))
					began.Add(state.name);
			}
			shook |= cam.IsPlaying("camera_shake");
		}
		return began;
	}

	// The stick (the host's axes) turns and moves the hero relative to the camera.
	[Fact]
	public void HeroMovesWithTheStick()
	{
		Scenes.Start("Samples");
		GameObject hero = GameObject.Find("Hero");
		Input.SetAxis("Horizontal", 1f);
		EngineHost.Frames(30);
		Assert.True(hero.transform.position.x > 1.5f);
		Assert.True(Mathf.Abs(hero.transform.position.z) < 0.5f);
		Assert.True(hero.animation.IsPlaying("mon_bmove_000"));
	}

	// Each press before a hit ends chains the next hit with its rush step; hits in range count
	// into the score text, and the last hit shakes the camera.
	[Fact]
	public void FireChainsHitsAsPressesAllowAndCountsThem()
	{
		bool shook;
		Scenes.Start("Samples");
		Assert.Equal(new[] { "mon_atk_000" }, Play("Fire1", 1, 60, out shook));
		Assert.InRange(GameObject.Find("Hero").transform.position.z, 0.9f, 1.2f);
		Assert.Equal("1", Score());
		Assert.False(shook);

		Scenes.Start("Samples");
		Assert.Equal(new[] { "mon_atk_000", "mon_atk_001", "mon_atk_002" }, Play("Fire1", 15, 90, out shook));
		Assert.InRange(GameObject.Find("Hero").transform.position.z, 3f, 3.5f);
		Assert.Equal("3", Score());
		Assert.True(shook);

		// Held by a wall ahead, the hit's rush step ends with the hit and the stick steers again.
		Scenes.Start("Samples");
		GameObject hero = GameObject.Find("Hero");
		for (int i = 0; i < 90; i++)
		{
			Input.SetButton("Fire1", i == 0);
			Input.SetAxis("Horizontal", i < 60 ? 0f : 1f);
			EngineHost.Frame();
			hero.transform.position = new Vector3(hero.transform.position.x, 0f, 0f);
		}
		Assert.True(hero.transform.position.x > 1.5f);
	}

	// The skill clip hits all corpses around the hero twice, at 0.6 s and 1.2 s.
	[Fact]
	public void SkillHitsTwice()
	{
		bool shook;
		Scenes.Start("Samples");
		Assert.Equal(new[] { "mon_skill_000_all" }, Play("Fire2", 1, 20, out shook));
		Assert.Equal("2", Score());
		Play("Fire2", 0, 40, out shook);
		Assert.Equal("4", Score());
	}

	// The knight waits, moves by the axes, waits again; its attack clip plays once on layer 1.
	[Fact]
	public void KnightMovesOrWaitsBySpeed()
	{
		Scenes.Start("Samples");
		GameObject knight = GameObject.Find("Knight");
		EngineHost.Frames(15);
		AnimationState atk = knight.animation["knight_atk"];
		Assert.Equal(1, atk.layer);
		Assert.Equal(WrapMode.Once, atk.wrapMode);
		Assert.False(atk.enabled);
		Assert.True(knight.animation.IsPlaying("knight_wait"));

		Input.SetAxis("Vertical", 1f);
		EngineHost.Frames(15);
		Assert.True(knight.animation.IsPlaying("knight_move"));
		Assert.False(knight.animation.IsPlaying("knight_wait"));
		Assert.InRange(knight.transform.position.z, 1.4f, 1.6f);

		Input.SetAxis("Vertical", 0f);
		EngineHost.Frames(15);
		Assert.True(knight.animation.IsPlaying("knight_wait"));
		Assert.False(knight.animation.IsPlaying("knight_move"));
	}

	const string ObbName = "main.1.com.example.obbsample.obb";

	// With no OBB file, Scene1 asks the local server for its length, downloads it into the OBB
	// folder, and loads Scene2 once it is there.
	[Fact]
	public void DownloadsTheObbThenLoadsScene2()
	{
		byte[] data = new byte[3000];
		new System.Random(1).NextBytes(data);
		using (ObbStorage storage = new ObbStorage())
		using (ObbServer server = new ObbServer(data))
		{
			Scenes.Start("Scene1", server.Url);
			EngineHost.Frame();
			Assert.DoesNotContain("[Application] LoadLevel Scene2", EngineHost.Events);
			for (int i = 0; i < 500 && GameObject.Find("OBBDownloader"); i++)
			{
				Thread.Sleep(10);
				EngineHost.Frame();
			}
			Assert.Null(GameObject.Find("OBBDownloader"));
			Assert.Contains("[Application] LoadLevel Scene2", EngineHost.Events);
			Assert.Equal(new[] { "HEAD /" + ObbName, "GET /" + ObbName }, server.Requests);
			Assert.Equal(data, File.ReadAllBytes(storage.ObbPath));
		}
	}

	// With the file already there, Scene2 loads after the first frame and the server is not asked.
	[Fact]
	public void LoadsScene2AtOnceWhenTheObbIsThere()
	{
		using (ObbStorage storage = new ObbStorage())
		using (ObbServer server = new ObbServer(new byte[10]))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(storage.ObbPath));
			File.WriteAllBytes(storage.ObbPath, new byte[10]);
			Scenes.Start("Scene1", server.Url);
			EngineHost.Frame();
			Assert.Contains("[Application] LoadLevel Scene2", EngineHost.Events);
			Assert.Null(GameObject.Find("OBBDownloader"));
			Thread.Sleep(100);
			Assert.Empty(server.Requests);
		}
	}

	// The device's external storage in a fresh folder of its own.
	sealed class ObbStorage : IDisposable
	{
		readonly string m_sRoot = Path.Combine(Path.GetTempPath(), "obb-test-" + Guid.NewGuid().ToString("N"));

		public ObbStorage()
		{
			android.os.Environment.ExternalStorageRoot = m_sRoot;
		}

		public string ObbPath
		{
			get { return m_sRoot + "/Android/obb/com.example.obbsample/" + ObbName; }
		}

		public void Dispose()
		{
			if (Directory.Exists(m_sRoot))
				Directory.Delete(m_sRoot, true);
		}
	}

	// An HTTP server on 127.0.0.1 that answers every path with the file and notes each request.
	sealed class ObbServer : IDisposable
	{
		readonly HttpListener m_pListener = new HttpListener();
		readonly byte[] m_vData;
		readonly List<string> m_vRequests = new List<string>();
		public readonly string Url;

		public ObbServer(byte[] data)
		{
			m_vData = data;
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			m_pListener.Prefixes.Add(Url + "/");
			m_pListener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public string[] Requests
		{
			get { lock (m_vRequests) return m_vRequests.ToArray(); }
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = m_pListener.GetContext();
					lock (m_vRequests)
						m_vRequests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
					context.Response.ContentLength64 = m_vData.Length;
					if (context.Request.HttpMethod != "HEAD")
						context.Response.OutputStream.Write(m_vData, 0, m_vData.Length);
					context.Response.Close();
				}
			}
			catch (Exception)
			{
				// The listener was stopped.
			}
		}

		public void Dispose()
		{
			m_pListener.Stop();
		}
	}
}
