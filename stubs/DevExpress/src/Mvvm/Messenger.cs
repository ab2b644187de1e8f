// Stand-in for the DevExpress MVVM messenger: only the members this program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    /// <summary>
    /// Delivers messages to the recipients that registered for their type (and token).
    /// </summary>
    public interface IMessenger
    {
        /// <summary>
        /// Registers an action that receives messages of type TMessage sent with the given token
        /// (null: sent without a token).
        /// </summary>
        void Register<TMessage>(object recipient, object token, Action<TMessage> action);

        /// <summary>
        /// Sends a message to the actions registered for TMessage and the given token.
        /// </summary>
        void Send<TMessage>(TMessage message, object token);
    }

    /// <summary>
    /// The plain messenger: keeps its registrations in a list and calls them in order of registration.
    /// </summary>
    public class Messenger : IMessenger
    {
        private readonly object sync = new object();
        private readonly List<Registration> registrations = new List<Registration>();

        /// <summary>
        /// Registers an action that receives messages of type TMessage sent with the given token.
        /// </summary>
        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            lock (this.sync)
            {
                this.registrations.Add(new Registration(recipient, token, typeof(TMessage), message => action((TMessage)message)));
            }
        }

        /// <summary>
        /// Sends a message to the actions registered for TMessage with an equal token.
        /// </summary>
        public void Send<TMessage>(TMessage message, object token)
        {
            List<Registration> targets;
            lock (this.sync)
            {
                targets = this.registrations
                    .Where(r => r.MessageType == typeof(TMessage) && Equals(r.Token, token))
                    .ToList();
            }
            foreach (Registration registration in targets)
            {
                registration.Action(message);
            }
        }

        private sealed class Registration
        {
            public Registration(object recipient, object token, Type messageType, Action<object> action)
            {
                Recipient = recipient;
                Token = token;
                MessageType = messageType;
                Action = action;
            }

            public object Recipient { get; }

            public object Token { get; }

            public Type MessageType { get; }

            public Action<object> Action { get; }
        }
    }

    /// <summary>
    /// The short forms of Register and Send, without a token.
    /// </summary>
    public static class MessengerExtensions
    {
        /// <summary>
        /// Registers an action for messages of type TMessage sent without a token.
        /// </summary>
        public static void Register<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action)
        {
            messenger.Register(recipient, null, action);
        }

        /// <summary>
        /// Sends a message without a token.
        /// </summary>
        public static void Send<TMessage>(this IMessenger messenger, TMessage message)
        {
            messenger.Send(message, null);
        }
    }
}
