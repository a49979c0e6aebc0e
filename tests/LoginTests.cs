/*
 * Checks both login outcomes: a QQ login shows the success popup and removes the view, and a
 * callback carrying ret 1 shows the failure text.
 */
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void QQLoginShowsSuccess_AndTheViewIsGone()
    {
        Game.Start();
        Game.Type("tap TecentAwakeLoadView QQLogin\nwait 0.5");
        Assert.Equal(LanguageManager.login_success, Game.Text("Canvas/InfoPopup/Text"));
        Assert.Null(GameObject.Find("TecentAwakeLoadView"));
    }

    [Fact]
    public void FailedLoginShowsFailure()
    {
        Game.Start();
        Game.Type("tap TecentAwakeLoadView LoginCallback {\"type\":2,\"ret\":1}\nwait 0.5");
        Assert.Equal(LanguageManager.login_failed, Game.Text("Canvas/InfoPopup/Text"));
    }
}
