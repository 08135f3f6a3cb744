// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System;
using System.Collections.Generic;

namespace ServiceCore.IO
{
    /// <summary>
    /// Читает список частями не более chunkSize элементов: 1200 элементов при chunkSize 500 дают
    /// 3 части (500, 500, 200).
    /// </summary>
    public class ChunkReader<T>
    {
        private readonly IList<T> _list;
        private readonly int _chunkSize;
        private int _position;

        public ChunkReader(IList<T> list, int chunkSize)
        {
            _list = list;
            _chunkSize = chunkSize;
        }

        /// <summary>
        /// Количество частей; пустой список дает 0.
        /// </summary>
        public int ChunksCount
        {
            get { return (_list.Count + _chunkSize - 1) / _chunkSize; }
        }

        /// <summary>
        /// Помещает в chunk новый список со следующей частью. Возвращает false, когда список
        /// прочитан до конца (chunk тогда пуст).
        /// </summary>
        public bool Read(ref List<T> chunk)
        {
            int count = Math.Min(_chunkSize, _list.Count - _position);
            chunk = new List<T>(count);
            for (int i = 0; i < count; i++)
                chunk.Add(_list[_position + i]);
            _position += count;
            return count > 0;
        }
    }
}
