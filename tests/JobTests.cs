using System.Net;
using System.Net.Sockets;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    static readonly FormServer forms;

    static JobTests()
    {
        // Port 0 makes the system pick a free port. It is freed again for the form server to take.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // This must be set before any Game exists, because the Game constructor reads it.
        Environment.SetEnvironmentVariable("FORMS_ORIGIN", "http://127.0.0.1:" + port);
        forms = new FormServer(port);
    }

    /// <summary>
    /// PlayerPrefs is static and shared by all tests, so each test starts without stored values.
    /// </summary>
    public JobTests() => PlayerPrefs.DeleteAll();

    static Game Launch(params string[] commands)
    {
        var game = new Game();
        // Takes up the full first listing, so each later Run returns only its changes.
        game.Changes();
        foreach (string command in commands) game.Run(command);
        return game;
    }

    static bool Shown(Game game, string name) => ((GameObject)game.Objects[name]).activeSelf;

    [Theory]
    [InlineData("Settings.countryYes", "AUS", "Settings.australiaAccess", "Settings.worldAccess")]
    [InlineData("Settings.countryNo", "WRD", "Settings.worldAccess", "Settings.australiaAccess")]
    public void RegionShowsItsAccessPanelAndIsStored(string region, string stored, string panel, string other)
    {
        var game = Launch();
        // Next before a region is chosen changes nothing.
        Assert.Equal("", game.Run("Settings.next"));
        game.Run(region);
        game.Run("Settings.next");
        Assert.True(Shown(game, "Settings.signupCanvas") && Shown(game, panel));
        Assert.False(Shown(game, "Settings.setupCanvas") || Shown(game, other));
        Assert.Equal(stored, PlayerPrefs.GetString("CompCountry"));
    }

    [Fact]
    public void StoredRegionSkipsSetupAtEveryLaterLaunch()
    {
        Launch("Settings.countryNo", "Settings.next");
        Launch();
        // The third launch shows the stored region still holds after more than one restart.
        var third = Launch();
        Assert.False(Shown(third, "Settings.setupCanvas"));
        Assert.Equal("WRD", PlayerPrefs.GetString("CompCountry"));
    }

    [Fact]
    public void OpenUrlHandsTheLinkToThePlatform()
    {
        var output = new StringWriter();
        // Application.OpenURL writes to the console, so capturing the output shows the link.
        Console.SetOut(output);
        Launch().Run("LinkScript.openURL");
        Assert.Contains("https://example.com", output.ToString());
    }

    [Fact]
    public void ChangeSceneLoadsTheBuildIndex()
    {
        // ChangeScene alters nothing else, so the scene line is the only change.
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
    public void HumanPlayerEntryCountsAndIsSent()
    {
        // Scored goes up three and down one, giving 2. Missed goes up, down, then up, giving 1.
        var game = Launch("HumanPlayer.blue", "HumanPlayer.readTeamNumber 254", "HumanPlayer.scoredPlus", "HumanPlayer.scoredPlus",
            "HumanPlayer.scoredPlus", "HumanPlayer.scoredMinus", "HumanPlayer.missedPlus", "HumanPlayer.missedMinus", "HumanPlayer.missedPlus");
        Assert.Equal("2", ((TextMeshProUGUI)game.Objects["HumanPlayer.scoredDisplay"]).text);
        Assert.Equal("1", ((TextMeshProUGUI)game.Objects["HumanPlayer.missedDisplay"]).text);
        game.Run("HumanPlayer.sendButtonHP");
        Assert.EndsWith("/YOUR_HUMAN_PLAYER_FORM_ID/formResponse entry.171853171=Blue entry.452678950=254 entry.105766033=2 entry.507019364=1", forms.Posts.Last());
        Assert.True(Shown(game, "HumanPlayer.startCanvas"));
    }

    [Fact]
    public void SignUpRefusesNextWhileAFieldIsEmptyThenPostsTheFields()
    {
        // "Ann Lee" reaches the method whole because Run splits only once.
        var game = Launch("SignUpScript.signUpButton", "SignUpScript.getUsersName Ann Lee",
            "SignUpScript.getUsersEmail ann@example.com", "SignUpScript.getUsersTeamNumber 254");
        Assert.True(Shown(game, "SignUpScript.openDesired"));
        Assert.False(Shown(game, "SignUpScript.openCurrent"));
        // The team name is still empty, so next changes nothing.
        Assert.Equal("", game.Run("SignUpScript.next"));
        game.Run("SignUpScript.getUsersTeamName Cheesy Poofs");
        game.Run("SignUpScript.next");
        Assert.EndsWith("/YOUR_SIGN_UP_FORM_ID/formResponse entry.94499822=Ann Lee entry.1033857107=ann@example.com entry.1126099846=254 entry.826237377=Cheesy Poofs", forms.Posts.Last());
        Assert.True(Shown(game, "SignUpScript.desired"));
    }

    [Fact]
    public void TeamNameStoredAloneEnablesViewData()
    {
        var game = Launch("SignUpScript.getUsersTeamName Poofs");
        Assert.True(game.Script<SignUpScript>().viewData.interactable);
    }

    [Fact]
    public void SignUpAfterARestartPostsTheStoredFields()
    {
        // Stores all four fields. The next launch replaces only the name, and the post mixes it
        // with the stored rest.
        Launch("SignUpScript.getUsersName Ann", "SignUpScript.getUsersEmail ann@example.com",
            "SignUpScript.getUsersTeamNumber 254", "SignUpScript.getUsersTeamName Poofs");
        Launch("SignUpScript.getUsersName Bea", "SignUpScript.next");
        Assert.EndsWith("entry.94499822=Bea entry.1033857107=ann@example.com entry.1126099846=254 entry.826237377=Poofs", forms.Posts.Last());
    }
}
