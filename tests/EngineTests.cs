using System;
using System.IO;
using UnityEngine;
using Xunit;

// What the game's code needs from the engine stand-in, through the game's own classes: Instantiate's
// copies, coroutines on simulated time, Start before the first Update, and raycasts from the camera.
[Collection("Engine")]
public class EngineTests : IDisposable
{
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(m_Dir))
            Directory.Delete(m_Dir, true);
    }

    GameScene Scene()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_Dir);
        Engine.Reset();
        GameScene s = GameScene.Build();
        s.Settle();
        return s;
    }

    // The copy's _defaultSprite is the copy's own child, and it stays swollen for 0.1 s of simulated time.
    [Fact]
    public void ASpawnedDogSwellsItsOwnSpriteForATenthOfASecond()
    {
        Scene();
        GameObject prefab = (GameObject)Resources.Load("Prefab/Unit/Dog");
        DogUnit dog = prefab.Spawn(Vector3.zero).GetComponent<DogUnit>();
        Transform sprite = dog.transform.GetChild(0);

        dog.ScaleEffect();
        Assert.Equal(Vector3.one * 1.2f, sprite.localScale);
        Assert.Equal(Vector3.one, prefab.transform.GetChild(0).localScale);
        Engine.Run(0.08f);
        Assert.Equal(Vector3.one * 1.2f, sprite.localScale);
        Engine.Run(0.03f);
        Assert.Equal(Vector3.one, sprite.localScale);
    }

    // ParticleAutoDestroyer's Update reads the systems its Start collected.
    [Fact]
    public void ASpentEffectIsGoneAfterItsFirstFrame()
    {
        Engine.Reset();
        GameObject fx = new GameObject("Effect");
        fx.AddComponent<ParticleAutoDestroyer>();
        ParticleSystem sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
        sparks.transform.SetParent(fx.transform);
        sparks.Stop();

        Engine.Frame();
        Assert.True(fx == null);
    }

    // A cell's box reaches half a cell (0.6) from its centre: a tap 0.65 below the bottom row misses
    // the board, one 0.55 below hits the cat's cell.
    [Fact]
    public void ATapJustBelowTheBoardMissesAndJustInsideItMovesTheCat()
    {
        GameScene s = Scene();
        s.Game.SelectStage(3);
        s.Press("Play");
        s.Settle();
        Grid cell = s.Cell(4, 0);
        Entity cat = BattleLib.Instance.GetEntity(cell.GetChildUnit());

        Input.SetMouseClick(Camera.main.WorldToScreenPoint(cell.transform.position + new Vector3(0, -0.65f, 0)));
        s.Settle();
        Assert.Equal(cell.transform.position, cat.transform.position);

        Input.SetMouseClick(Camera.main.WorldToScreenPoint(cell.transform.position + new Vector3(0, -0.55f, 0)));
        s.Settle();
        Assert.Equal(s.Cell(4, 2).transform.position, cat.transform.position);
    }
}
