/*
 * Adds List<T> helpers that run a caller-supplied predicate over the elements: removing every
 * match, testing for any match, and testing for at least two matches.
 */
using System;
using System.Collections.Generic;

namespace CyteRix
{
    public static class Extensions
    {
        public static int RemoveAll<T>( this List<T> list, Func<T, bool> match )
        {
            int removeCount = 0;
            // Walks backward so that RemoveAt only shifts elements already checked; returns how
            // many were removed.
            for ( int i = list.Count - 1; i >= 0; i-- )
            {
                if ( match( list[i] ) )
                {
                    list.RemoveAt( i );
                    removeCount += 1;
                }
            }

            return removeCount;
        }
        public static bool Exists<T>( this List<T> list, Func<T, bool> match )
        {

            // Stops at the first match; an empty list returns false.
            for ( int i = 0; i < list.Count; i++ )
            {
                if ( match( list[i] ) )
                {
                    return true;
                }
            }

            return false;
        }
        public static bool TwoExist<T>( this List<T> list, Func<T, bool> match )
        {
            bool first = false;
            bool second = false;
            // Returns true as soon as a second match is seen, without testing later elements; zero
            // or one match gives false.
            for ( int i = 0; i < list.Count; i++ )
            {
                if ( match( list[i] ) )
                {
                    if ( !first )
                    {
                        first = true;
                    }
                    else
                    {
                        second = true;
                    }
                }
                if ( first == true )
                {
                    if ( second == true )
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
