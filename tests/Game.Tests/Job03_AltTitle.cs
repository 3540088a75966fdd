/*
 * Builds the alternate title screen from four parts: a player state manager, a title view of three
 * canvas groups, an error view with a dissolve material, and a file maker whose missing-file event
 * drives both views. In one test the list file is missing, and the test follows the error panel
 * and its dissolve. In the other, the maker creates the file, and the test follows the title fade,
 * the music and the button lock.
 */
using System.IO;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job03_AltTitle : EngineTest
{
    LLSDTitleView view;
    LLSDTitleErrorView error;
    LLSDFileMaker maker;
    int newGames;

    void Build(bool autoCreate)
    {
        // Each build uses an empty GUID folder, so whether the list file exists depends only on
        // autoCreateFile.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "job03", System.Guid.NewGuid().ToString());
        var psm = Make<PlayerStateManager>();
        (psm.player, psm.hideInput) = (new GameObject("Player"), Make<HideStateInput>());
        var canvas = Make<Canvas>().gameObject;
        canvas.AddComponent<RectTransform>();
        psm.cursorManager = Make<BRABETROCursorManager>();
        psm.cursorManager.virtualCursor = Make<RewiredVirtualCursor>("Puck", canvas);
        psm.cursorManager.virtualCursor.cg = Make<CanvasGroup>();

        view = Make<LLSDTitleView>();
        view.viewRoot = Make<CanvasGroup>("Root");
        (view.viewTitle, view.viewMakerLogo, view.viewTitleError) = (Make<CanvasGroup>("T", view.viewRoot.gameObject), Make<CanvasGroup>("M"), Make<CanvasGroup>("E"));
        (view.newGameButton, view.loadButton, view.quitButton) = (Make<Button>("N", view.viewTitle.gameObject), Make<Button>("L"), Make<Button>("Q"));
        view.newGameEvent.AddListener(() => newGames++);

        error = Make<LLSDTitleErrorView>();
        error.errorEffectMaterial = new Material((Shader)null);
        error.effectTargetImages.Add(Make<Image>());

        maker = Make<LLSDFileMaker>();
        maker.autoCreateFile = autoCreate;
        maker.imgFile = new Texture2D(1, 1);
        maker.imgFile.LoadImage(new byte[] { 1, 2, 3 });
        // Listeners run in the order they were added: the error view initialises, starts its
        // effect, and then the title view switches to its error state.
        maker.fileDoseNotExistWhenEvent.AddListener(error.Init);
        maker.fileDoseNotExistWhenEvent.AddListener(error.ShowEffect);
        maker.fileDoseNotExistWhenEvent.AddListener(view.ShowErrorTitle);
        EngineLoop.Step();
    }

    [Fact]
    public void MissingListFileShowsErrorPanelWithDissolveAndLocksMenu()
    {
        Build(false);
        Assert.Equal(LLSDTitleView.LLSD_VIEW_STATE.ERROR, view.state);
        var mat = error.effectTargetImages[0].material;
        // After 89 frames the dissolve is mid-way; by frame 184 it has returned to 0.
        EngineLoop.Step(89);
        Assert.InRange(mat.GetFloat("_FullGlowDissolveFade"), 0.1f, 0.9f);
        EngineLoop.Step(95);
        Assert.Equal(0f, mat.GetFloat("_FullGlowDissolveFade"));
        Assert.Equal(1f, view.viewTitleError.alpha);
        Assert.Equal(0f, view.viewTitle.alpha);
        Assert.Empty(MasterAudio.PlayedPlaylists);
        // Unlocking the buttons is not enough in the error state: the new-game listener must still
        // not run.
        view.ButtonLock(false);
        view.newGameButton.Press();
        Assert.Equal(0, newGames);
    }

    [Fact]
    public void AutoCreatedFileShowsTitleWhoseButtonsWaitForUnlock()
    {
        Build(true);
        Assert.Equal("CharaData AllListAQID", File.ReadAllText(Application.persistentDataPath + "/chara/Characters.list"));
        Assert.Equal(LLSDTitleView.LLSD_VIEW_STATE.HIDE, view.state);
        view.Show();
        EngineLoop.Step(31);
        Assert.Equal(1f, view.viewTitle.alpha);
        Assert.Contains(view.bgmName, MasterAudio.PlayedPlaylists);
        // The buttons stay locked after the fade until ButtonLock(false) is called.
        Assert.False(view.newGameButton.Press());
        view.ButtonLock(false);
        Assert.True(view.newGameButton.Press());
        Assert.Equal(1, newGames);
        // Removing the list file by hand is what IsDeleteFile detects.
        File.Delete(Application.persistentDataPath + "/chara/Characters.list");
        Assert.True(maker.IsDeleteFile());
    }
}
