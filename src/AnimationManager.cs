using UnityEngine;
using System.Collections.Generic;

// The frame data of the attack poses: animation events and attack ranges, from Resources/frame_data.
public static class AnimationManager
{
	// One row of the frame data: an event of the poses it names (comma-separated) at a time of their clips.
	// IP1 is the hit range shape of an attack point (10 circle, 11 rect), FP1..FP5 its sizes, or a camera
	// shake's mode, fades, amplitude and frequency; SP2 is a sound.
	class CFrame : BscFrameData
	{
		public string m_sPose = string.Empty;
		public float m_fTime = 0;
		public string m_sEvent = string.Empty;
	}

	// The events of each pose in the file's order; an event's intParameter is its place in that list, from 1.
	static Dictionary<string, List<CFrame>> m_mapPose = null;

	static List<CFrame> _GetFrames(string pose_name)
	{
		if (m_mapPose == null)
		{
			m_mapPose = new Dictionary<string, List<CFrame>>();
			TextAsset text = (TextAsset)Resources.Load("frame_data", typeof(TextAsset));
			foreach (CFrame frame in CommonData.ParseRows<CFrame>(text.text))
			{
				foreach (string pose in frame.m_sPose.Split(','))
				{
					if (!m_mapPose.ContainsKey(pose))
						m_mapPose[pose] = new List<CFrame>();
					m_mapPose[pose].Add(frame);
				}
			}
		}
		List<CFrame> frames;
		m_mapPose.TryGetValue(pose_name ?? string.Empty, out frames);
		return frames;
	}

	// Adds the pose's events to its clip once; a clip that has events already is left as it is.
	public static void InitAnimationEvent(string pose_name, Animation anim)
	{
		List<CFrame> frames = _GetFrames(pose_name);
		if (frames == null)
			return;
		AnimationClip clip = anim[pose_name].clip;
		if (clip.events.Length > 0)
			return;
		for (int i = 0; i != frames.Count; ++i)
		{
			AnimationEvent evt = new AnimationEvent();
			evt.time = frames[i].m_fTime;
			evt.functionName = frames[i].m_sEvent;
			evt.intParameter = i + 1;
			evt.stringParameter = pose_name;
			clip.AddEvent(evt);
		}
	}

	// The event of the pose with that intParameter; null when the pose has none.
	public static BscFrameData GetAnimationEvent(string pose_name, float time, int index)
	{
		List<CFrame> frames = _GetFrames(pose_name);
		if (frames == null || index < 1 || index > frames.Count)
			return null;
		return frames[index - 1];
	}

	// How far ahead the pose's attack points reach: the forward offset plus the radius or length; 0 without any.
	public static float GetPoseAttackRange(string pose_name)
	{
		float range = 0;
		List<CFrame> frames = _GetFrames(pose_name);
		if (frames != null)
		{
			foreach (CFrame frame in frames)
			{
				if (frame.m_sEvent == "OnEventAttackPoint")
					range = Mathf.Max(range, frame.FP1 + frame.FP5);
			}
		}
		return range;
	}
}
