/*
 * Posts each mail as a form with its name, address and base64 PNG to the service URL, one request
 * at a time, on a coroutine started through Coroutines. Each request is polled every frame until
 * it is done. A non-empty error logs a warning, queues the mail for a later attempt and marks the
 * batch as failed, and SendingEnd is raised once after the last mail.
 */
using System;
using System.Collections;
using Telletia.Common;
using UnityEngine;

namespace Telletia.Unity.Utils
{
    public class Mail
    {
        public readonly string Name;
        public readonly string Address;
        public readonly string ImageBase64Png;

        public Mail(string name, string mail, string imageBase64Png)
        {
            Name = name;
            Address = mail;
            ImageBase64Png = imageBase64Png;
        }
    }

    /// <summary>
    /// Envoie les photos au service d'envoi de mails ; celles qui ne partent pas attendent dans MailsStackUtils.
    /// </summary>
    public class MailController
    {
        private readonly string serviceUrl;

        /// <summary>
        /// Vrai si un mail n'a pas pu partir.
        /// </summary>
        public event Action<bool> SendingEnd;

        public MailController(string serviceUrl)
        {
            this.serviceUrl = serviceUrl;
        }

        public void Start(Mail[] mails)
        {
            Coroutines.Add(Send(mails));
        }

        private IEnumerator Send(Mail[] mails)
        {
            var error = false;

            foreach (var mail in mails)
            {
                var form = new WWWForm();
                form.AddField("name", mail.Name);
                form.AddField("mail", mail.Address);
                form.AddField("image", mail.ImageBase64Png);

                var www = new WWW(serviceUrl, form);
                // The do-while waits at least one frame per mail, even when the request is already
                // done.
                do
                {
                    yield return null;
                }
                while (!www.isDone);

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogWarning("Mail not sent: " + www.error);
                    // The same Mail object is queued, so a later PopAll can pass it straight back
                    // to Start.
                    MailsStackUtils.Push(mail);
                    error = true;
                }
            }

            // With an empty array it is still raised, with false, and no request is sent.
            if (SendingEnd != null)
            {
                SendingEnd(error);
            }
        }
    }
}
