/*
 * Checks that a BaseController subclass receives MessageManager messages as soon as it is added as
 * a component, both from a direct send and from the Status_Gold message that Team.ChangeGold
 * raises.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MessageRuleTests {

    private class Probe : BaseController {
        public readonly List<KeyValuePair<MessageManager.Type, object>> received = new List<KeyValuePair<MessageManager.Type, object>>();

        protected override void OnMsgReceive(MessageManager.Type type, object obj) {
            received.Add(new KeyValuePair<MessageManager.Type, object>(type, obj));
        }
    }

    [Fact]
    public void AControllerHearsMessagesFromItsAwakeOn() {
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        MessageManager.GetInstance().SendMessage(MessageManager.Type.City_Leave, "lv1");
        Assert.Contains(new KeyValuePair<MessageManager.Type, object>(MessageManager.Type.City_Leave, "lv1"), probe.received);
        new Team().ChangeGold(5);
        // A new Team holds 100 gold, so ChangeGold(5) reports 105.
        Assert.Contains(new KeyValuePair<MessageManager.Type, object>(MessageManager.Type.Status_Gold, 105), probe.received);
    }
}
