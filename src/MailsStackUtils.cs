public static class MailsStackUtils
{
    public static int GetMailsCount()
    {
        return 0;
    }
}
