using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MainMenuOpensInstructionsAndAboutAndGoesBack()
    {
        Scene.Load(1, false);
        Assert.True(Shown("MainMenu"));
        //a second manager, as a scene load brings while this one is kept, goes without building a board
        GameManager kept = gm;
        Object.Instantiate(gm.gameObject, new Vector3(0, 0), Quaternion.identity);
        Engine.Frame();
        Assert.Same(kept, gm);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Assert.NotNull(gm.escapeMenuImage);
        Scene.Do("Instructions");
        Assert.True(Shown("InstructionsScreen"));
        Assert.False(Shown("MainMenu"));
        Scene.Do("Back");
        Scene.Do("About");
        Assert.True(Shown("AboutScreen"));
        Scene.Do("Back");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("AboutScreen") || Shown("InstructionsScreen"));
    }

    [Fact]
    public void StartGivesRoomOneOfLevelOneWithResetGear()
    {
        Start();
        Assert.False(Shown("MainMenu"));
        Assert.Equal((1, 1, 3), (gm.level, gm.currentRoom, player.hp));
        Assert.Same(gm.startWeapon, player.weapon);
        Assert.Equal(gm.startArmour, player.armour);
        Assert.Empty(player.inventory);
        Assert.NotEmpty(gm.boardScript.enemies);
        string[] board = Board();
        Assert.Equal("##HHH", board[0].Substring(0, 5));
        Assert.Contains("EEE", board[0]);
        for (int y = 1; y < 10; y++)
        {
            Assert.Equal(15, board[y].Length);
        }
        Vector3 entrance = GameObject.FindGameObjectWithTag("Entrance").transform.position;
        Assert.Equal(1, (player.transform.position - entrance).magnitude);
    }

    [Fact]
    public void ExitQuitsFromTheMainMenuAndTheEscapeMenu()
    {
        int quits = 0;
        System.Action quit = () => quits++;
        Application.quitting += quit;
        Scene.Load(1, false);
        Scene.Do("Exit");
        Scene.Do("Start");
        Scene.Do("escape");
        Scene.Do("Exit");
        Application.quitting -= quit;
        Assert.Equal(2, quits);
    }

    [Fact]
    public void EscapeMenuTogglesMusicAndEffectSounds()
    {
        Start();
        Scene.Do("escape");
        Assert.True(Shown("Escape Screen"));
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Scene.Do("Music");
        Assert.True(music.mute);
        Scene.Do("Music");
        Assert.False(music.mute);
        Scene.Do("SFX");
        Scene.Do("escape");
        Assert.False(Shown("Escape Screen"));
        Assert.DoesNotContain("Sound:", Scene.Do("up"));
        Scene.Do("escape");
        Scene.Do("SFX");
        Scene.Do("escape");
        Assert.Contains("Sound: attack", Scene.Do("up"));
    }

    [Fact]
    public void EffectsPlayTheirClipAtARandomPitch()
    {
        Start();
        AudioSource sfx = SoundManager.instance.sfxSource;
        float[] pitches = new float[20];
        for (int i = 0; i < pitches.Length; i++)
        {
            SoundManager.instance.PlaySingle(player.chestOpenSound);
            pitches[i] = sfx.pitch;
        }
        Assert.Same(player.chestOpenSound, sfx.clip);
        Assert.True(sfx.isPlaying);
        Assert.All(pitches, p => Assert.InRange(p, 0.95f, 1.05f));
        Assert.NotEqual(pitches[0], pitches[1]);
    }
}
