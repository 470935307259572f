/*
 * Runs the login menu against a loopback AccountServer that reads accounts.txt: loading the
 * account list, rejecting wrong logins and accepting the right one. WWW_BASE_URL sends the
 * scripts' WWW requests to that server, keeping each request's path.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : EngineTest
{
    /// <summary>
    /// Static, so the server and its free port are made once and shared by the tests of this class.
    /// </summary>
    static readonly AccountServer server = new AccountServer();

    [Fact]
    public void StartLoadsTheAccountsAndOnlyTheRightPasswordOpensTab3()
    {
        Environment.SetEnvironmentVariable("WWW_BASE_URL", server.Address);
        menuTabManager menu = new GameObject("Menu").AddComponent<menuTabManager>();
        menu.tabs = new GameObject[5];
        for (int i = 0; i < 5; i++) menu.tabs[i] = new GameObject("Tab " + i);
        accountLoginManager login = new GameObject("Login").AddComponent<accountLoginManager>();
        login.user = login.gameObject.AddComponent<InputField>();
        login.pass = new GameObject().AddComponent<InputField>();
        // Two frames let Start send its request and take in the server's answer,
        // "Name:alice;Name:bob".
        Frames(2);
        Assert.Equal(new[] { "Name:alice", "Name:bob" }, login.items);
        Assert.True(menu.tabs[4].activeSelf);

        // A wrong password, an unknown user, which the server answers with notfound, and empty
        // fields must all leave tab 4 showing.
        foreach ((string user, string pass) in new[] { ("alice", "wrong"), ("carol", "wonderland"), ("", "") })
        {
            login.user.text = user;
            login.pass.text = pass;
            login.Acceptbutton();
            Frames(3);
            Assert.True(menu.tabs[4].activeSelf);
        }

        login.pass.text = "wonderland";
        login.user.text = "alice";
        login.Acceptbutton();
        Frames(3);
        Assert.True(menu.tabs[3].activeSelf);
        Assert.False(menu.tabs[4].activeSelf);

        FormUrlEncodedContent askForPassword = new FormUrlEncodedContent(new Dictionary<string, string> { ["usernamePost"] = "alice" });
        // findPass.php answers only correct or incorrect, so the stored password is never in a
        // reply.
        Assert.DoesNotContain("wonderland", new HttpClient().PostAsync(server.Address + "findPass.php", askForPassword).Result.Content.ReadAsStringAsync().Result);
    }
}
