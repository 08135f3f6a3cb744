// Replacement of the outside library ARMCore, written from its callers (MedStaff/src/ARM).
using System;
using System.Collections.Generic;

namespace ARMCore
{
    /// <summary>
    /// Ход выполнения задачи загрузки.
    /// </summary>
    public class LoaderProgress
    {
        private readonly BaseCore _core;

        public LoaderProgress(BaseCore core)
        {
            _core = core;
        }

        public string Header { get; private set; }

        public double Progress { get; private set; }

        public void SetHeader(string header)
        {
            Header = header;
            _core.Log(header);
        }

        public void SetProgress(double progress)
        {
            Progress = progress;
        }
    }

    /// <summary>
    /// Задача загрузки.
    /// </summary>
    public class LoaderTask
    {
        public LoaderTask(Action<LoaderManager, LoaderProgress> action)
        {
            Action = action;
        }

        public Action<LoaderManager, LoaderProgress> Action { get; private set; }
    }

    /// <summary>
    /// Очередь задач загрузки, выполняемых по порядку.
    /// </summary>
    public class LoaderManager
    {
        private readonly Queue<LoaderTask> _tasks = new Queue<LoaderTask>();
        private readonly BaseCore _core;

        public LoaderManager(BaseCore core)
        {
            _core = core;
        }

        public void Enqueue(LoaderTask task)
        {
            _tasks.Enqueue(task);
        }

        /// <summary>
        /// Выполняет задачи очереди (в том числе поставленные во время выполнения).
        /// Ошибка задачи записывается в журнал и прерывает загрузку.
        /// </summary>
        public void Run()
        {
            while (_tasks.Count > 0)
            {
                LoaderTask task = _tasks.Dequeue();
                try
                {
                    task.Action(this, new LoaderProgress(_core));
                }
                catch (Exception e)
                {
                    _core.Log(e);
                    throw;
                }
            }
        }
    }
}
