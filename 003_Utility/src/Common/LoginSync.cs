using System.Threading;

namespace Utility.Common
{
    /// <summary>
    /// 登录锁
    /// </summary>
    public class LoginSync
    {
        /// <summary>
        /// Public field with no locking around it.
        /// </summary>
        public TBoolResult<string> LoginResult;
        private int usedCount = 0;
        private int maxCount = 1;
        private int waitCount = 0;

        /// <summary>	
        /// 构造函数	
        /// </summary>	
        /// <param name="initialCount">初始结构</param>	
        public LoginSync(int initialCount)
        {
            // The number of WaitOne calls that pass before callers block. 0 makes the first call
            // block.
            maxCount = initialCount;
        }

        /// <summary>	
        /// 等待数量	
        /// </summary>	
        public int WaitingCount
        {
            get { return waitCount; }
        }

        /// <summary>	
        /// 等待	
        /// </summary>	
        public void WaitOne()
        {
            // The check, the count and the wait all happen under the lock, so no two callers pass
            // on the same count and no Release falls between the check and the wait. Once
            // usedCount reaches maxCount, callers wait for a pulse.
            lock (this)
            {
                if (usedCount >= maxCount)
                {
                    // waitCount is only changed while holding the lock.
                    waitCount++;
                    //============当前线程进入等待队列，开始等待、、============	
                    Monitor.Wait(this);
                    //============当前线程被唤醒并重新获得互斥锁的控制权============	
                    waitCount--;
                }
                else
                {
                    // Release never decrements usedCount. Only Reset brings it back to 0.
                    usedCount++;
                }
            }
        }

        /// <summary>	
        /// 解锁	
        /// </summary>	
        public void Release()
        {
            // When nobody is waiting, this does nothing, and the release is not kept for a later
            // WaitOne. waitCount is read under the lock that WaitOne counts under.
            lock (this)
            {
                if (waitCount > 0)
                {

                    Monitor.Pulse(this);

                    //============执行Pulse()方法后，并不会立即解锁，__________________	
                    //============收到pulse信号的第1个wait()方法的所在的线程并不马上执行，	
                    //============而是继续执行当前线程的代码，只有当前线程执行完成	
                    //============才会执行收到pulse信号的第1个wait()方法的线程。	
                    //============例如：当flag=true时，若pulse()，则调用notify的线程会继续执行，	
                    //============而不是马上去执行wait()方法的线程。____________________	

                }
            }
        }

        /// <summary>	
        /// 解锁所有	
        /// </summary>	
        public void ReleaseAll()
        {
            lock (this)
            {
                if (waitCount > 0)
                {
                    //把主控权交给等待队列，类似上面调用notify()后，留在轮番等待池内	
                    //注意释放控制权后本身也要去等待队列，等待自己被唤醒	
                    //执行Pulse()之前，首先要得到synchronized的锁。所以要这样	
                    //写public synchronized void run(){notify();}	
                    Monitor.PulseAll(this);
                }
            }
        }

        /// <summary>	
        /// 重置	
        /// </summary>	
        public void Reset()
        {
            // Does not wake threads already waiting. They still need Release or ReleaseAll.
            Interlocked.Exchange(ref usedCount, 0);
        }
    }
}
