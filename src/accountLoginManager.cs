/*
 * On start, fetches a ';'-separated list of account records from a web endpoint, logs the Name
 * field of the first record and switches the menu to tab 4. Acceptbutton starts a two-step login.
 * It posts the username to one endpoint and, unless the reply is "notfound", posts the username
 * and password to a second endpoint. A reply of exactly "correct" switches the menu to tab 3. Both
 * flows are coroutines because each WWW request is awaited with yield return before its text is
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;


public class accountLoginManager : MonoBehaviour
{

    public InputField user;
    public InputField pass;
    public Text info;
    public string[] items;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartLoad());
    }

    IEnumerator StartLoad()
    {
        WWW itemsData = new WWW("https://game-accounts.example/accountData.php");
        yield return itemsData;
        string itemsDataString = itemsData.text;
        print(itemsDataString);
        // Each element of items is one record. Splitting an empty response still yields one empty
        // element.
        items = itemsDataString.Split(';');
        print(GetDataValue(items[0], "Name:"));
        FindObjectOfType<menuTabManager>().ChangeTab(4);
    }

    string GetDataValue(string data, string key)
    {
        // Takes the text after the first match of key and cuts it at the next '|'; for example,
        // "Name:Ann|Level:3" with key "Name:" gives "Ann".
        string value = data.Substring(data.IndexOf(key) + key.Length);
        if (value.Contains("|")) value = value.Remove(value.IndexOf("|"));
        return value;
    }

    public void Acceptbutton()
    {
        StartCoroutine(AttemptLogin());
    }

    IEnumerator AttemptLogin()
    {
        // An empty username ends the coroutine without sending a request or logging anything.
        if (user.text == string.Empty)
        {
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("usernamePost", user.text);
        WWW www = new WWW("https://game-accounts.example/findUser.php", form);
        yield return www;
        Debug.Log(www.text);
        // The reply is compared as an exact string, so any text other than "notfound" counts as a
        // found user and leads to the password check.
        if (www.text == "notfound")
        {
            Debug.Log("NOT FOUND!");
        }
        else
        {
            Debug.Log("FOUND!");
            WWWForm passwordForm = new WWWForm();
            passwordForm.AddField("usernamePost", user.text);
            passwordForm.AddField("passwordPost", pass.text);
            WWW passwordRequest = new WWW("https://game-accounts.example/findPass.php", passwordForm);
            yield return passwordRequest;

            // Only an exact "correct" reply changes the tab; any other reply, including an error
            // body, is only logged.
            if (passwordRequest.text == "correct")
            {
                Debug.Log("correctPassword!");
                FindObjectOfType<menuTabManager>().ChangeTab(3);
            }
            else
            {
                Debug.Log("incorrectPassword!");
            }


        }
    }


}
