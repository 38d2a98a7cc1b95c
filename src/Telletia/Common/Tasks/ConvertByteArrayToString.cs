/*
 * Chain step that decodes the bytes it receives as UTF-8 and passes the string to its subscribers.
 * It waits for input, becomes Initialized as soon as a value arrives, and decodes synchronously
 * when the group starts it; a decoding exception goes to subscribers through OnError, and the task
 * ends Done either way.
 */
namespace Telletia.Common.Tasks
{
    using System;
    using System.Text;

    public class ConvertByteArrayToString : InputOutputTask<byte[], string>
    {
        private byte[] data = null;

        public ConvertByteArrayToString()
        {
            Status = TaskStatus.WaitingForInputData;
        }

        public override void OnNext(byte[] value)
        {
            base.OnNext(value);

            data = value;
            Status = TaskStatus.Initializing;
        }


        protected override void OnStatusChangedImpl(TaskStatus newStatus)
        {
            base.OnStatusChangedImpl(newStatus);

            switch (newStatus)
            {
                case TaskStatus.Initializing:
                    Status = TaskStatus.Initialized;
                    break;

                case TaskStatus.Started:
                    try
                    {
                        Subject.OnNext(UTF8Encoding.UTF8.GetString(data));
                        Subject.OnCompleted();
                    }
                    catch (Exception exception)
                    {
                        Subject.OnError(exception);
                    }
                    Status = TaskStatus.Done;
                    break;
            }
        }
    }
}
