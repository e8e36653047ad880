using System;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Helper class to cache values in dictionaries
    /// </summary>
    /// <typeparam name="T">Type of the value that is cached</typeparam>
    public class ObjectWithTime<T>
    {
        /// <summary>
        /// Time is stored exactly as given; callers decide whether it is local or UTC and when it
        /// has expired.
        /// </summary>
        public ObjectWithTime(T value, DateTime time)
        {
            Value = value;
            Time = time;
        }

        public T Value { get; set; }
        public DateTime Time { get; set; }
    }
}
