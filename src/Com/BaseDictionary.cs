/*
 * Base for keyed lookups: the constructor stores the list returned by the subclass's
 * FillDictionary, and GetDataByKey answers from it. FillDictionary runs before the subclass
 * constructor body.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com
{
    public abstract class BaseDictionary<T, U> 
    {
        protected List<U> _dictionary = new List<U>();

        public BaseDictionary()
        {
            _dictionary = FillDictionary();
        }

        protected abstract List<U> FillDictionary();

        public abstract U GetDataByKey(T key);
    }
}
