/*
 * Keeps the player's messages in step with the game server: UpdateMessages asks the backend and
 * swaps in its list only on an Ok reply, while MarkAsRead flags the message locally before telling
 * the backend.
 */
using System.Collections.Generic;
using Renrebex.BubbleShooterBattle.Multiplayer.Models;

namespace Renrebex.BubbleShooterBattle.Multiplayer {
    /// <summary>The player's messages, as the game server last gave them.</summary>
    public class MessagingManager {
        public delegate void OnMessagesPullDelegate();

        public OnMessagesPullDelegate OnMessagesPull;

        public List<Message> Messages { get; private set; }

        public MessagingManager() {
            Messages = new List<Message>();
        }

        /// <summary>Pulls the server's messages, then tells the listeners.</summary>
        public void UpdateMessages(bool force) {
            Main.Instance.MultiplayerManager.Backend.PullMessages((response, messages) => {
                if (response == ResponseCode.Ok) {
                    Messages = messages;
                }
                // Listeners run after every pull, failed ones too, and then find the earlier list
                // still in Messages.
                if (OnMessagesPull != null) {
                    OnMessagesPull();
                }
            });
        }

        public void MarkAsRead(Message message) {
            message.Read = true;
            Main.Instance.MultiplayerManager.Backend.MarkMessageAsRead(message);
        }
    }
}
