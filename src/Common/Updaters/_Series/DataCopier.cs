/*
 * Base for the copiers. It gives them the property types they must not overwrite when copying by
 * reflection: comments, likes, evaluated items, evaluation packs and elements, and subscriptions,
 * which all stay as stored.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject;
using Common.SharedObject.Conversations.Subscribtions;

namespace Common.Updaters._Series
{
    public abstract class DataCopier
    {
        protected static class IgnoredTypeList
        {
            /// <summary>
            /// Types are matched exactly, so a property declared as a subclass or as another
            /// collection type is still copied. A new list is built on each call.
            /// </summary>
            public static List<Type> GetList()
            {
                return new List<Type>
                {
                    typeof(List<LocalComment>),
                    typeof(List<Like>),
                    typeof(List<EvaluatedItem>),
                    typeof(EvaluatePack),
                    typeof(EvaluatedElement),
                    typeof(SubscribtionItems)
                };
            }
        }
    }
}
