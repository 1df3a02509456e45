// Stand-in for Outlook's interop. Outlook is another program, reached by COM; here a mail item is a
// plain object, and Display shows the draft by printing its recipient, subject and attachments.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public class Application
    {
        public object CreateItem(OlItemType itemType)
        {
            return new MailItem();
        }
    }

    public class MailItem
    {
        public string To { get; set; } = "";

        public string Subject { get; set; } = "";

        public string HTMLBody { get; set; } = "";

        public Attachments Attachments { get; } = new Attachments();

        public void Display(object modal)
        {
            Console.WriteLine("Mail draft to: " + To);
            Console.WriteLine("Subject: " + Subject);
            foreach (string path in Attachments.Paths)
                Console.WriteLine("Attachment: " + path);
        }
    }

    public class Attachments
    {
        internal List<string> Paths { get; } = new List<string>();

        public void Add(object source, object type, object position, object displayName)
        {
            Paths.Add((string)source);
        }
    }
}
