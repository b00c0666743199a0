/*
 * Checks the level XML reader, XMLNode path lookups and the engine behaviour the game scripts
 * depend on. That behaviour covers pause-aware delays, Start held until a component is enabled,
 * destruction at the frame's end, messages to disabled components, Awake on activation and
 * reference remapping in Instantiate. The engine tests start from Engine.Reset, build their
 * objects by hand and advance time with Engine.Run or Engine.Frame.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>Level XML, XMLNode paths, and the engine rules the scripts rest on, through game scripts.</summary>
public class EngineTests
{
	[Fact]
	public void LevelFromXmlStringReadsTheLevel()
	{
		// The doubled backslash puts a literal backslash-n into the XML text, and the reader is
		// expected to turn it into a real line break in Title.
		LevelConfig level = LevelConfig.LevelFromXmlString("<level><Name>t1</Name><Title>Hen\\nHouse</Title>" +
			"<Grid><Width>5</Width><Height>6</Height></Grid><Time>-30</Time><Spawners><Spawner><Type>Egg</Type>" +
			"<SpawnDelay><Min>2</Min><Max>4</Max></SpawnDelay><SubDelay><Min>1</Min><Max>3</Max></SubDelay><Speed>2.5</Speed>" +
			"<OnKill><Score>10</Score><TimeMultiplier>2</TimeMultiplier></OnKill><MaxSameTime>2</MaxSameTime>" +
			"<Collision><KillSource>1</KillSource><Destroy>0</Destroy><Time>5</Time></Collision></Spawner></Spawners>" +
			"<Tutorials><Tutorial>tap</Tutorial><Tutorial>slide</Tutorial></Tutorials></level>");
		Assert.Equal("t1", level.Name);
		Assert.Equal("Hen\nHouse", level.Title);
		Assert.Equal(5, level.Grid.Width);
		Assert.Equal(6, level.Grid.Height);
		Assert.Equal(-30, level.TimeVal);
		ObjectConfig egg = level.FindSpawnerByType("Egg");
		Assert.Equal(new float[] { 2, 4, 1, 3, 2.5f }, new[] { egg.SpawnDelay.Min, egg.SpawnDelay.Max, egg.SubDelay.Min, egg.SubDelay.Max, egg.Speed });
		Assert.Equal(10, egg.OnKill.Score);
		Assert.Equal(2, egg.OnKill.TimeMultiplier);
		Assert.Equal(2, egg.MaxSameTime);
		// KillSource 1 and Destroy 0 come back as true and false, and the Collision Time of 5
		// lands in TimeMod.
		Assert.True(egg.Collision.KillSource);
		Assert.False(egg.Collision.Destroy);
		Assert.Equal(5, egg.Collision.TimeMod);
		// A type with no Spawner entry yields null, not a default config.
		Assert.Null(level.FindSpawnerByType("Fox"));
		Assert.Equal(new ArrayList { "tap", "slide" }, level.Tutorials);
	}

	[Fact]
	public void XmlNodeFollowsPathsThroughListsByIndex()
	{
		XMLNode grid = new XMLNode { { "@w", "4" } };
		XMLNodeList grids = new XMLNodeList();
		grids.Push(grid);
		XMLNodeList levels = new XMLNodeList();
		levels.Push(new XMLNode { { "@name", "a1" } });
		levels.Push(new XMLNode { { "@name", "a2" }, { "grid", grids } });
		XMLNode root = new XMLNode { { "level", levels } };
		// Paths split on '>': a number indexes into a list, a plain name picks a child, and an @
		// name picks a value.
		Assert.Equal("a2", root.GetValue("level>1>@name"));
		Assert.Equal("4", root.GetValue("level>1>grid>0>@w"));
		Assert.Same(grid, root.GetNode("level>1>grid>0"));
		Assert.Same(grids, root.GetNodeList("level>1>grid"));
		// Segments after a value are ignored, a name missing from a node gives null, and a
		// non-numeric segment where a list stands throws FormatException.
		Assert.Equal("a2", root.GetValue("level>1>@name>rest"));
		Assert.Null(root.GetValue("level>0>grid"));
		Assert.Throws<FormatException>(() => root.GetValue("level>@name"));
		// Pop removes and returns the node pushed last.
		Assert.Equal("a2", levels.Pop()["@name"]);
		Assert.Single(levels);
	}

	/// <summary>Game time stops while paused, real time does not; Start waits until enabled; a destroy lands at the frame's end.</summary>
	[Fact]
	public void DelaysFollowPauseStartWaitsForEnableAndDestroyedIsNull()
	{
		Engine.Reset();
		DelayThenDestroy paused = new GameObject("paused").AddComponent<DelayThenDestroy>();
		paused.delayTime = 1;
		paused.delayType = Delay.DelayType.Pauseable;
		DelayThenDestroy real = new GameObject("real").AddComponent<DelayThenDestroy>();
		real.delayTime = 1;
		DelayThenDestroy later = new GameObject("later").AddComponent<DelayThenDestroy>();
		later.delayTime = 1;
		later.enabled = false;
		Delay.Pause();
		// One and a half paused seconds pass: the real-time delay of 1 runs out, the pauseable one
		// does not, and the disabled one has not started. Resume sits in finally so a failing run
		// does not leave the game paused.
		try { Engine.Run(1.5f); }
		finally { Delay.Resume(); }
		// A destroyed object compares equal to null through Unity's overloaded operators, both as
		// a component and through its gameObject.
		Assert.True(real.gameObject == null && !real);
		Assert.True(paused != null && GameObject.Find("paused") != null);
		later.enabled = true;
		// Once enabled, 0.9 seconds keep both alive. The pauseable delay has counted only unpaused
		// time and the newly enabled one only time since its Start. Another 0.2 makes 1.1 and both
		// are gone.
		Engine.Run(0.9f);
		Assert.True(paused != null && later != null);
		Engine.Run(0.2f);
		Assert.True(paused == null && later == null);
	}

	/// <summary>Messages reach private methods of disabled components; Awake waits for activation.</summary>
	[Fact]
	public void MessagesReachDisabledScriptsAndAwakeWaitsForActivation()
	{
		Engine.Reset();
		GameObject objective = new GameObject("Objective");
		objective.AddComponent<GUIText>();
		ObjectiveManager manager = objective.AddComponent<ObjectiveManager>();
		// The manager is disabled once added, yet RunAction still reaches UpdateDisplay on the
		// object named Objective and writes current / required.
		Assert.False(manager.enabled);
		manager.required = 3;
		manager.current = 1;
		ButtonAction button = new GameObject("Button").AddComponent<ButtonAction>();
		button.targetObjectName = "Objective";
		button.functionCall = "UpdateDisplay";
		button.SendMessage("RunAction");
		Assert.Equal("1 / 3", objective.guiText.text);

		GameObject hidden = new GameObject("Goal");
		// Awake is held back while the object is inactive, so the singleton is set only on
		// activation.
		hidden.active = false;
		GoalManager goal = hidden.AddComponent<GoalManager>();
		Assert.NotSame(goal, GoalManager.singleton);
		hidden.active = true;
		Assert.Same(goal, GoalManager.singleton);
	}

	[Fact]
	public void InstantiateRemapsReferencesIntoTheCopy()
	{
		Engine.Reset();
		GameObject prefab = Engine.Prefab(() =>
		{
			GameObject g = new GameObject("Tractor");
			TractorWheelRotator r = g.AddComponent<TractorWheelRotator>();
			r.wheelSpeed = 10;
			foreach (string w in new[] { "RL", "RR", "FL", "FR" })
				new GameObject(w).transform.SetParentLocal(g.transform);
			r.rearLeftWheel = g.transform.Find("RL").gameObject;
			r.rearRightWheel = g.transform.Find("RR").gameObject;
			r.frontLeftWheel = g.transform.Find("FL").gameObject;
			r.frontRightWheel = g.transform.Find("FR").gameObject;
			return g;
		});
		// The prefab is built outside the scene, so Find cannot see it.
		Assert.Null(GameObject.Find("Tractor"));
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(3, 0, 0), Quaternion.identity);
		TractorWheelRotator rotator = copy.GetComponent<TractorWheelRotator>();
		Assert.Equal("Tractor(Clone)", copy.name);
		// The copy's wheel fields point at the copy's own children, not the prefab's.
		Assert.Same(copy.transform, rotator.frontRightWheel.transform.parent);
		Assert.Equal(10, rotator.wheelSpeed);
		// One frame turns the copy's rear-left wheel 10 degrees about x while the prefab's stays
		// at 0, so the rotator moves only the wheels it was remapped to.
		Engine.Frame();
		Assert.Equal(10, rotator.rearLeftWheel.transform.localRotation.eulerAngles.x, 2);
		Assert.Equal(0, prefab.GetComponent<TractorWheelRotator>().rearLeftWheel.transform.localRotation.eulerAngles.x, 2);
	}
}
