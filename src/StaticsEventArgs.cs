/*
 * Delivers four counters to StaticsEventHandler subscribers: the all-time total and reminder
 * counts, and the same two counts for today.
 */
using NORVAVAN.IRVision;
using System;

namespace NORVAVAN.WLIR_IR
{
    public delegate void StaticsEventHandler(Object sender, StaticsEventArgs e);

    public class StaticsEventArgs : EventArgs
    {
        /// <summary>
        /// Argument order is total, reminders, today's total, then today's reminders; all four are
        /// int, so swapped arguments still compile.
        /// </summary>
        public StaticsEventArgs(int accCount, int reminderCount, int newAccCount, int newReminderCount)
        {
            AccCount = accCount;
            ReminderCount = reminderCount;
            NewAccCount = newAccCount;
            NewReminderCount = newReminderCount;
        }

        /// <summary>
        /// 累计总数
        /// </summary>
        public int AccCount { get; private set; }

        /// <summary>
        /// 累计异常
        /// </summary>
        public int ReminderCount { get; private set; }

        /// <summary>
        /// 今日累计总数
        /// </summary>
        public int NewAccCount { get; private set; }

        /// <summary>
        /// 今日累计异常
        /// </summary>
        public int NewReminderCount { get; private set; }
    }
}
