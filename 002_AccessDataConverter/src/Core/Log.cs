/*
 * Sends each log call to every ILogger registered on a Log, and supports named sub-logs that pass
 * messages upward before writing to their own loggers. A SubLog gives each message to its parent
 * with its own name put in front of the tags, through the protected IEnumerable overloads, so a
 * chain of sub-logs adds one name per level. For root, sub-log A and A's sub-log B, a message on B
 * tagged t reaches root loggers tagged A, B, t, then A's loggers tagged B, t, then B's loggers
 * tagged t.
 */
using System.Collections.Generic;
using System.Linq;

namespace AccessDataConverter.Core
{
    public class Log : ILog
    {
        /// <summary>
        /// Loggers are called in the order they were added; a new Log, SubLog included, starts with
        /// none.
        /// </summary>
        private List<ILogger> _loggers = new List<ILogger>();

        public void AddLogger(ILogger logger)
        {
            _loggers.Add(logger);
        }

        /// <summary>
        /// The returned log keeps a reference to this one, and every message it gets is also
        /// written here.
        /// </summary>
        public ILog CreateSubLog(string name)
        {
            return new SubLog(this, name);
        }

        public virtual void Debug(string message, params string[] tags)
        {
            WriteDebugToLoggers(message, tags);
        }

        public virtual void Info(string message, params string[] tags)
        {
            WriteInfoToLoggers(message, tags);
        }

        public virtual void Warning(string message, params string[] tags)
        {
            WriteWarningToLoggers(message, tags);
        }

        public virtual void Error(string message, params string[] tags)
        {
            WriteErrorToLoggers(message, tags);
        }
        
        /// <summary>
        /// These take tag lists already extended by a SubLog; a SubLog parent overrides them to add
        /// its own name and pass the message further up.
        /// </summary>
        protected virtual void Debug(string message, IEnumerable<string> tags)
        {
            WriteDebugToLoggers(message, tags.ToArray());
        }

        protected virtual void Info(string message, IEnumerable<string> tags)
        {
            WriteInfoToLoggers(message, tags.ToArray());
        }

        protected virtual void Warning(string message, IEnumerable<string> tags)
        {
            WriteWarningToLoggers(message, tags.ToArray());
        }

        protected virtual void Error(string message, IEnumerable<string> tags)
        {
            WriteErrorToLoggers(message, tags.ToArray());
        }

        private void WriteDebugToLoggers(string message, string[] tags)
        {
            _loggers.ForEach((l) => { l.WriteDebug(message, tags); });
        }
        private void WriteInfoToLoggers(string message, string[] tags)
        {
            _loggers.ForEach(l => { l.WriteInfo(message, tags); });
        }
        private void WriteWarningToLoggers(string message, string[] tags)
        {
            _loggers.ForEach(l => { l.WriteWarning(message, tags); });
        }
        private void WriteErrorToLoggers(string message, string[] tags)
        {
            _loggers.ForEach(l => { l.WriteError(message, tags); });
        }

        /// <summary>
        /// Derives from Log, so it has its own logger list, and overrides both sets of overloads so
        /// calls through either one reach the parent first.
        /// </summary>
        private class SubLog : Log, ILog
        {
            private readonly Log _parent;
            private readonly string _name;

            public SubLog(Log parent, string name)
            {
                _parent = parent;
                _name = name;
            }

            public override void Debug(string message, params string[] tags)
            {
                _parent.Debug(message, AddNameToTagList(tags));
                // Writes to this sub-log's own loggers with the tags as given, after the parent
                // chain has handled the message.
                base.Debug(message, tags);
            }

            public override void Info(string message, params string[] tags)
            {
                _parent.Info(message, AddNameToTagList(tags));
                base.Info(message, tags);
            }

            public override void Warning(string message, params string[] tags)
            {
                _parent.Warning(message, AddNameToTagList(tags));
                base.Warning(message, tags);
            }

            public override void Error(string message, params string[] tags)
            {
                _parent.Error(message, AddNameToTagList(tags));
                base.Error(message, tags);
            }

            protected override void Debug(string message, IEnumerable<string> tags)
            {
                _parent.Debug(message, AddNameToTagList(tags));
                base.Debug(message, tags);
            }

            protected override void Info(string message, IEnumerable<string> tags)
            {
                _parent.Info(message, AddNameToTagList(tags));
                base.Info(message, tags);
            }

            protected override void Warning(string message, IEnumerable<string> tags)
            {
                _parent.Warning(message, AddNameToTagList(tags));
                base.Warning(message, tags);
            }

            protected override void Error(string message, IEnumerable<string> tags)
            {
                _parent.Error(message, AddNameToTagList(tags));
                base.Error(message, tags);
            }

            /// <summary>
            /// Builds a new list with the name first and leaves the caller's tags unchanged.
            /// </summary>
            private List<string> AddNameToTagList(IEnumerable<string> tags)
            {
                var list = new List<string> { _name };
                list.AddRange(tags);
                return list;
            }
        }
    }
}
