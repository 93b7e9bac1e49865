using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    public JobTests() => PlayerPrefs.DeleteAll();

    static Game Launch()
    {
        var game = new Game();
        game.Changes();
        return game;
    }

    static bool Shown(Game game, string name) => ((GameObject)game.Objects[name]).activeSelf;

    [Theory]
    [InlineData("Settings.countryYes", "AUS", "Settings.australiaAccess", "Settings.worldAccess")]
    [InlineData("Settings.countryNo", "WRD", "Settings.worldAccess", "Settings.australiaAccess")]
    public void RegionShowsItsAccessPanelAndIsStored(string region, string stored, string panel, string other)
    {
        var game = Launch();
        Assert.Equal("", game.Run("Settings.next"));
        game.Run(region);
        game.Run("Settings.next");
        Assert.True(Shown(game, "Settings.signupCanvas") && Shown(game, panel));
        Assert.False(Shown(game, "Settings.setupCanvas") || Shown(game, other));
        Assert.Equal(stored, PlayerPrefs.GetString("CompCountry"));
    }

    [Fact]
    public void OpenUrlHandsTheLinkToThePlatform()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Launch().Run("LinkScript.openURL");
        Assert.Contains("https://example.com", output.ToString());
    }

    [Fact]
    public void ChangeSceneLoadsTheBuildIndex()
    {
        Assert.Equal("scene: build index 2\n", Launch().Run("SceneChanger.ChangeScene 2"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SetBooleanReachesTheAnimator()
    {
        var game = Launch();
        game.Run("ToggleSetAnimatorBoolean.SetBoolean true");
        Assert.True(((Animator)game.Objects["ToggleSetAnimatorBoolean.animator"]).GetBool("Open"));
    }

    [Fact]
    public void HumanPlayerCountersGoUpAndDownInTheirDisplays()
    {
        var game = Launch();
        game.Run("HumanPlayer.scoredPlus");
        game.Run("HumanPlayer.scoredPlus");
        game.Run("HumanPlayer.scoredMinus");
        game.Run("HumanPlayer.missedMinus");
        Assert.Equal("1", ((TextMeshProUGUI)game.Objects["HumanPlayer.scoredDisplay"]).text);
        Assert.Equal("-1", ((TextMeshProUGUI)game.Objects["HumanPlayer.missedDisplay"]).text);
    }

    [Fact]
    public void SignUpOpensItsPanelAndRefusesNextWhileAFieldIsEmpty()
    {
        var game = Launch();
        game.Run("SignUpScript.signUpButton");
        Assert.True(Shown(game, "SignUpScript.openDesired"));
        Assert.False(Shown(game, "SignUpScript.openCurrent"));
        game.Run("SignUpScript.getUsersName Ann");
        game.Run("SignUpScript.getUsersEmail ann@example.com");
        game.Run("SignUpScript.getUsersTeamNumber 254");
        Assert.Equal("", game.Run("SignUpScript.next"));
        Assert.True(Shown(game, "SignUpScript.current"));
    }
}
