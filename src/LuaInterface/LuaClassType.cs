using System;
using UnityEngine;

namespace LuaInterface
{
    /*
     * Passed to LuaInterface to let it know what
     * classes have been wrapped and how.
     */
    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    internal struct MethodArgs
    {
        // Position of argument in Lua stack
        public int index;
        /// <summary>
        /// Converts the Lua value at index into the object passed as this argument.
        /// </summary>
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }
}
