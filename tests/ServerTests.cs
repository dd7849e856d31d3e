/*
 * Checks that NetTest.getClassifyList shows the loading indicator at once, fills ParentHallData's
 * ProblemList with five entries, sends event "1" when the reply arrives, and hides the indicator
 * again.
 */
using UnityEngine;
using Xunit;

public class ServerTests
{
    [Fact]
    public void ClassifyListFillsTheProblemListAndSendsEvent1()
    {
        Host.Reset();
        Host.Show(Host.Load(ParentScenesManager.Scene_Problems));
        string sent = null;
        ParentEventManager.Instance.AddEvent("1", (e, a) => sent = e);
        NetTest.getClassifyList();
        Assert.True(UIParentLoading.instance.loadingGo.activeSelf);
        Host.Until(() => sent != null);
        Assert.Equal(5, ParentHallData.getInstance().ProblemList.Length());
        Assert.Equal("亲子沟通问题", ParentHallData.getInstance().ProblemList.getValue(4));
        Assert.False(UIParentLoading.instance.loadingGo.activeSelf);
    }
}
