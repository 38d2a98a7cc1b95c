using System.Collections.Generic;
using Telletia.Unity.Utils;

/// <summary>
/// Les mails en attente d'envoi.
/// </summary>
public static class MailsStackUtils
{
    private static readonly List<Mail> mails = new List<Mail>();

    public static int GetMailsCount()
    {
        return mails.Count;
    }

    public static void Push(Mail mail)
    {
        mails.Add(mail);
    }

    /// <summary>
    /// Retire et rend tous les mails en attente.
    /// </summary>
    public static Mail[] PopAll()
    {
        var all = mails.ToArray();
        mails.Clear();
        return all;
    }
}
