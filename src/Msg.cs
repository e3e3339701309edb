/*
 * A generic queue where every operation takes one private lock; recv calls Queue.Dequeue, which
 * throws when empty, so check Count first.
 */
using System.Collections.Generic;

namespace HFT_Config_tool
{
    public class Msg<T>
    {
        object lock_obj = new object();
        Queue<T> q_msg = new Queue<T>();

        public int Count
        {
            get { lock (lock_obj) { return q_msg.Count; } }
        }

        public void send(T msg)
        {
            lock (lock_obj)
            {
                q_msg.Enqueue(msg);
            }
        }

        public T recv()
        {
            lock (lock_obj)
            {
                return q_msg.Dequeue();
            }
        }
    }
}
