/*
 * Drives small scene behaviours through the shared scene harness and checks what they visibly do:
 * lights toggling, timed hiding, random idle flags, orbit and spin motion, a music object that
 * survives scene loads, console logging of contacts, and a save and load round trip. Each test
 * builds objects with Obj, advances time with Engine.Frame or Engine.Run, and then reads state
 * back from the objects or from static members such as SaveLoad.savedGames and
 * BGSoundScript.instance. The two save tests rely on the static list and on the save file under
 * Application.persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallBehaviourTests : SceneTest
{
    [Fact]
    public void PoliceLightsFlashInTwoGroupsAndEachEndsAsItWas()
    {
        // start keeps the first on/off pattern, and now holds each light's last seen state, so
        // each change between frames counts as exactly one flip.
        bool[] start = { true, false, true }, now = { true, false, true };
        GameObject[] lights = start.Select((on, i) => { GameObject l = Obj("Light" + i); l.SetActive(on); return l; }).ToArray();
        Obj<PoliceLiteScript>("Police", setup: p => p.lights = lights);
        int[] flips = new int[3];
        // Over 70 frames the first two lights should flip four times each by frame 40 while the
        // third stays still, and the third then flips four times; an even flip count puts every
        // light back in its start state, which the last assertion checks.
        for (int f = 1; f <= 70; f++)
        {
            Engine.Frame();
            for (int i = 0; i < 3; i++)
                if (lights[i].activeSelf != now[i]) { flips[i]++; now[i] = !now[i]; }
            if (f == 40) Assert.Equal(new[] { 4, 4, 0 }, flips);
        }
        Assert.Equal(new[] { 4, 4, 4 }, flips);
        Assert.Equal(start, now);
    }

    [Fact]
    public void IndicatorBlinksOffAndOnEveryHalfSecond()
    {
        GameObject indicator = Obj<IndicatorScript>("Indicator").gameObject;
        // After half a second the indicator is still on, the next frame switches it off, and a
        // further half second turns it back on.
        Engine.Run(0.5f);
        Assert.True(indicator.activeSelf);
        Engine.Frame();
        Assert.False(indicator.activeSelf);
        Engine.Run(0.5f);
        Assert.True(indicator.activeSelf);
    }

    [Fact]
    public void HintHidesAfterItsTimeOnEveryEnable()
    {
        // With disableTime 1 the hint is hidden by 1.1 s. Reactivating it restarts the timer, so
        // it is still shown 0.9 s later and hidden again by 1.1 s.
        GameObject hint = Obj<HintDisable>("Hint", setup: h => h.disableTime = 1).gameObject;
        Engine.Run(1.1f);
        Assert.False(hint.activeSelf);
        hint.SetActive(true);
        Engine.Run(0.9f);
        Assert.True(hint.activeSelf);
        Engine.Run(0.2f);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void IdlesArePickedUntilTheAgentMovesThenStopForGood()
    {
        Animator anim = Obj<Animator>("Prisoner");
        NavAgentMove agent = anim.gameObject.AddComponent<NavAgentMove>();
        // The agent starts disabled so the idle picker runs, and after 5.2 s exactly one of
        // RandomIdle0 to RandomIdle4 should be set.
        agent.enabled = false;
        RandomIdleAnim idle = anim.gameObject.AddComponent<RandomIdleAnim>();
        Func<IEnumerable<bool>> idles = () => Enumerable.Range(0, 5).Select(i => anim.GetBool("RandomIdle" + i));
        Engine.Run(5.2f);
        Assert.Single(idles(), true);

        // A single frame with the agent enabled should stop idle picking for good: even after the
        // agent is disabled again and 11 s pass, RandomIdleAnim stays disabled and flags 1 to 4
        // stay false.
        agent.enabled = true;
        Engine.Frame();
        agent.enabled = false;
        Engine.Run(11);
        Assert.False(idle.enabled);
        Assert.DoesNotContain(true, idles().Skip(1)); // RandomIdle0 is never cleared
    }

    [Fact]
    public void PartsCircleSpinScrollAndWalkUpright()
    {
        Transform target = Obj("Target").transform;
        Transform circler = Obj<RotateScript>("Circler", setup: r => r.target = target.gameObject).transform;
        // Starting 10 units from the target, the circler keeps that radius while orbiting, and
        // after 0.6 s its x lies between -3.1 and -2.8.
        circler.position = new Vector3(0, 0, 10);
        Transform prop = Obj<propeller>("Propeller").transform;
        Renderer water = Obj<Renderer>("Water");
        water.gameObject.AddComponent<ScrollingUVs>();
        Animator walker = Obj<Animator>("Walker");
        Rigidbody body = walker.gameObject.AddComponent<Rigidbody>();
        walker.gameObject.AddComponent<ManWalk>();

        Engine.Run(0.6f);
        Assert.InRange(Vector3.Distance(circler.position, target.position), 9.9f, 10.1f);
        Assert.InRange(circler.position.x, -3.1f, -2.8f);
        // After the same 0.6 s the propeller should be at 300 degrees on z and the water's main
        // texture offset at 0.6 on x.
        Assert.Equal(300, prop.eulerAngles.z, 0);
        Assert.Equal(0.6, water.materials[0].GetTextureOffset("_MainTex").x, 3);
        // ManWalk should freeze rotation on all three axes of the Rigidbody and set the animator's
        // Speed to 1.
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, body.constraints);
        Assert.Equal(1, walker.GetFloat("Speed"));
    }

    [Fact]
    public void OneMusicObjectLastsAcrossSceneLoads()
    {
        BGSoundScript music = Obj<BGSoundScript>("BGsound");
        // The first music object survives LoadLevel, and the copy made after the load should be
        // destroyed within a frame, leaving the original as BGSoundScript.instance.
        Engine.Frame();
        Application.LoadLevel("LevelSelection");
        BGSoundScript again = Obj<BGSoundScript>("BGsound");
        Engine.Frame();
        Assert.True(music);
        Assert.False(again);
        Assert.Same(music, BGSoundScript.instance);
    }

    [Fact]
    public void ClawLogsWhatItTouches()
    {
        GameObject claw = Obj<ClawCollision>("Claw").gameObject;
        Collider box = Obj<BoxCollider>("Container1", tag: "Container");
        // Console output goes into a StringWriter and is restored before asserting, so the
        // expected lines are the claw's first-frame line followed by the name and tag of each
        // contact sent.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Engine.Frame();
        claw.SendMessage("OnTriggerEnter", box);
        claw.SendMessage("OnCollisionEnter", new Collision(Obj("Ground", tag: "Ground")));
        Console.SetOut(console);
        Assert.Equal(new[] { "CLAW COLLISION", "Trigger NAME:Container1", "Trigger TAG:Container", "Coll NAME:Ground", "Coll TAG:Ground" },
            log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void SavedGameLoadsBackAndItsPartySpawns()
    {
        Game game = new Game();
        game.knight.name = "Arthur";
        game.rogue.name = "Robin";
        game.wizard.name = "Merlin";
        SaveLoad.Save(game);
        // Clearing the list in memory before Load makes the single game that is read back come
        // only from the file.
        SaveLoad.savedGames.Clear();
        SaveLoad.Load();
        Game.current = SaveLoad.savedGames.Single();
        Obj<Gameplay>("Gameplay", setup: g => g.playerPrefab = Obj("Hero"));
        Engine.Frame();
        // Gameplay should spawn one hero per party member, named after it, 2 units apart on x in
        // knight, rogue, wizard order.
        Assert.Equal(new[] { 0f, 2f, 4f }, new[] { "Arthur", "Robin", "Merlin" }.Select(n => GameObject.Find(n).transform.position.x));
    }

    [Fact]
    public void SaveWritesTheListInMemoryAndLoadReplacesItUnlessTheFileIsMissing()
    {
        Func<string[]> names = () => SaveLoad.savedGames.Select(g => g.name).ToArray();
        SaveLoad.Save(new Game { name = "A" });
        SaveLoad.Save(new Game { name = "B" });
        // Replacing the list with C before Load shows that Load overwrites memory with the file's
        // A and B.
        SaveLoad.savedGames = new List<Game> { new Game { name = "C" } };
        SaveLoad.Load();
        Assert.Equal(new[] { "A", "B" }, names());

        // After clearing, saving C leaves a file holding C alone, so Save writes out the whole
        // current list.
        SaveLoad.savedGames.Clear();
        SaveLoad.Save(new Game { name = "C" });
        SaveLoad.Load();
        Assert.Equal(new[] { "C" }, names());

        // With the file deleted, Load leaves the list in memory as it was.
        File.Delete(Path.Combine(Application.persistentDataPath, "savedGames.gd"));
        SaveLoad.Load();
        Assert.Equal(new[] { "C" }, names());
    }
}
