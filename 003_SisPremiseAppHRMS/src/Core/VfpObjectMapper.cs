/*
 * Copies data out of a late-bound VFP COM object into new .NET objects by reflection, matching
 * public target properties to source properties of the same name. MapObj drives the walk:
 * table-attributed properties go to MapTable, list properties go to MapList, and the rest are read
 * directly and passed through ConvertVfpValue, which recurses into MapObj for nested objects.
 * Arrays and tables are read as indexed COM properties with 1-based indexes. Their size comes from
 * a companion property named with a Length suffix; when that property is missing, reading
 * continues until a call throws. An optional callback supplies table field names so columns can be
 * matched by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace SisPremiseAppHRMS.Core
{
    /// <summary>
    /// Returns a table's field names in column order; MapTable numbers them from 1 and matches them
    /// to property names case-insensitively.
    /// </summary>
    public delegate String[] GetTableFieldNamesCallback(String tableName);

    /// <summary>
    /// Mapping an object returned by a VFP foxpro object to a .NET object
    /// </summary>
    public class VfpObjectMapper
    {
        /// <summary>
        /// Null when built without a callback, in which case named-column tables pair no fields and
        /// their items keep default property values.
        /// </summary>
        GetTableFieldNamesCallback _getTableFieldNames;

        /// <summary>
        /// Each call builds a fresh mapper, so nothing is shared between calls; T is created by
        /// name and needs a public parameterless constructor.
        /// </summary>
        public static T MapVfpObject<T>(Object vfpObj)
        {
            return (T)(new VfpObjectMapper().MapObj(typeof(T), vfpObj));
        }

        public static T MapVfpObject<T>(Object vfpObj, GetTableFieldNamesCallback getTableFieldNamesCallback)
        {
            return (T)(new VfpObjectMapper(getTableFieldNamesCallback).MapObj(typeof(T), vfpObj));
        }

        public VfpObjectMapper()
        {
        }

        public VfpObjectMapper(GetTableFieldNamesCallback getTableFieldNamesCallback)
        {
            this._getTableFieldNames = getTableFieldNamesCallback;
        }

        public T Map<T>(Object vfpObj)
        {
            return (T)MapObj(typeof(T), vfpObj);
        }

        /// <summary>
        /// Builds a generic list from an indexed COM property, recursing once per nesting level.
        /// The indexes dictionary maps each depth to the position chosen at that outer level, and
        /// curIndex is this call's depth. For example, a List&lt;List&lt;Int32&gt;&gt; property
        /// Grid reads GridLength(1), say 2; then, for outer index 1, it reads GridLength(2), say 3,
        /// and Grid(1,1) to Grid(1,3). Non-generic or multi-argument list types give null, and a
        /// read error ends the walk with the items gathered so far.
        /// </summary>
        private IList MapList(Type targetListType, Object vfpBaseObj, String propName, Dictionary<Int32, Object> indexes)
        {
            //只有“泛型List”支持
            if (!targetListType.IsGenericType)
            {
                return null;
            }
            //只支持“一维”List，即：List<T>，不支持List<List<T>>
            Type[] genTypes = targetListType.GetGenericArguments();
            if (genTypes.Length != 1)
            {
                return null;
            }
            if (indexes == null)
            {
                indexes = new Dictionary<Int32, Object>();
            }
            Type vfpBaseObjType = vfpBaseObj.GetType();
            Type targetItemType = genTypes[0];
            IList resultList = (IList)targetListType.Assembly.CreateInstance(targetListType.FullName);
            Int32 curIndex = indexes.Count;

            try
            {
                //先尝试调用Length属性获取数组长度，如果此属性不存在，则逐个尝试直到出错为止
                Int32 propLen = Int32.MaxValue;
                try
                {
                    // The argument is the 1-based dimension being sized, one more than the depth;
                    // if the call fails, propLen stays at Int32.MaxValue and the loops below stop
                    // only when a read throws.
                    propLen = (Int32)vfpBaseObjType.InvokeMember(
                        propName + "Length",
                        BindingFlags.GetProperty,
                        null,
                        vfpBaseObj,
                        new Object[] { indexes.Count + 1 });
                }
                catch
                {
                    //如果长度仍是Int32.MaxValue，说明Length属性并不存在
                }
                //如果Item类型是“List”类型，则向下继续层层映射
                if (typeof(IList).IsAssignableFrom(targetItemType))
                {
                    try
                    {
                        for (Int32 index = 1; index <= propLen; index++)
                        {
                            // Records this level's position so the nested call can build its full
                            // index list from the dictionary.
                            indexes[curIndex] = index;
                            Object itemObj = MapList(targetItemType, vfpBaseObj, propName, indexes);
                            if (itemObj != null)
                            {
                                resultList.Add(itemObj);
                            }
                        }
                    }
                    finally
                    {
                        // Each call takes its depth from indexes.Count, so this entry must go
                        // before returning or the caller's next sibling would see the wrong depth.
                        indexes.Remove(curIndex);
                    }
                }
                else   //如果Item类型是基本类型，则将此层作为终节点，返回此层生成的List
                {
                    // Outer positions fill the front of the argument array, and the last slot, at
                    // curIndex, holds this level's index on each pass.
                    Object[] invokeIndexes = new Object[indexes.Values.Count + 1];
                    indexes.Values.CopyTo(invokeIndexes, 0);
                    for (Int32 index = 1; index <= propLen; index++)
                    {
                        invokeIndexes[curIndex] = index;
                        Object vfpValue = vfpBaseObjType.InvokeMember(
                            propName,
                            BindingFlags.GetProperty,
                            null,
                            vfpBaseObj,
                            invokeIndexes);
                        Object targetValue = ConvertVfpValue(targetItemType, vfpValue);
                        // Null conversions, such as for an unsupported target type, are skipped
                        // rather than added.
                        if (targetValue != null)
                        {
                            resultList.Add(targetValue);
                        }
                    }
                }
            }
            catch
            {
            }
            // Also reached after a swallowed read error, so callers get a partial list instead of
            // an exception.
            return resultList;
        }

        /// <summary>
        /// Builds one target item per record by reading the COM property as a two-index array of
        /// record number and column position. It first pairs settable target properties with
        /// columns, taken either from column-index attributes or from names returned by the
        /// callback. It then reads every paired column for records 1 up to the Length count.
        /// Example: fields EMPNO and NAME get columns 1 and 2, so the Name property of record 3
        /// comes from propName(3, 2).
        /// </summary>
        private IList MapTable(Type targetListType, Object vfpBaseObj, String propName, VfpTableAttribute tableAttr)
        {
            //只有“泛型List”支持
            if (!targetListType.IsGenericType)
            {
                return null;
            }
            //只支持“一维”List，即：List<T>，不支持List<List<T>>
            Type[] genTypes = targetListType.GetGenericArguments();
            if (genTypes.Length != 1)
            {
                return null;
            }
            Type vfpBaseObjType = vfpBaseObj.GetType();
            Type targetItemType = genTypes[0];
            IList resultList = (IList)targetListType.Assembly.CreateInstance(targetListType.FullName);
            // Properties left without a pair are never written.
            List<TableFieldInfo> propVfpFieldInfoList = new List<TableFieldInfo>();

            //获取目标类型的所有属性
            PropertyInfo[] targetProps = targetItemType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
            //根据Table属性的类型不同，分两种情况获取所有属性的对应字段名，例如：
            //如果Table属性属于VfpIndexedColumnTableAttribute，则表示只按列索引获取值
            //如果Table属性属于VfpNamedColumnTableAttribute，则表示按表的字段名获取列索引
            if (tableAttr is VfpIndexedColumnTableAttribute)
            {
                VfpIndexedColumnTableAttribute idxColAttr = (VfpIndexedColumnTableAttribute)tableAttr;
                //遍历每个属性
                foreach (PropertyInfo targetProp in targetProps)
                {
                    //只取带有列索引特性的属性
                    Object[] vfpColAttrs = targetProp.GetCustomAttributes(typeof(VfpIndexedColumnTableFieldAttribute), true);
                    if (vfpColAttrs.Length > 0)
                    {
                        // Only the first attribute counts, and columns beyond the table's
                        // ColumnCount are dropped.
                        VfpIndexedColumnTableFieldAttribute vfpColAttr = (VfpIndexedColumnTableFieldAttribute)vfpColAttrs[0];
                        //只有在表定义之内的列才会被使用
                        if (vfpColAttr.ColumnIndex <= idxColAttr.ColumnCount)
                        {
                            propVfpFieldInfoList.Add(new TableFieldInfo()
                            {
                                PropInfo = targetProp,
                                ColumnIndex = vfpColAttr.ColumnIndex,
                            });
                        }
                    }
                }
            }
            else if (tableAttr is VfpNamedColumnTableAttribute)
            {
                VfpNamedColumnTableAttribute namedAttr = (VfpNamedColumnTableAttribute)tableAttr;
                // Without a callback no names are known, so no property gets paired.
                if (_getTableFieldNames != null)
                {
                    Dictionary<String, Int32> tableFieldNames = new Dictionary<String, int>();
                    try
                    {
                        Int32 colIndex = 1;
                        //表的字段定义从1开始计算
                        foreach (String fieldName in _getTableFieldNames(namedAttr.TableName))
                        {
                            // Lowercasing gives a case-insensitive match; a repeated field name
                            // makes Add throw, and the catch below keeps only the names added
                            // before it.
                            tableFieldNames.Add(fieldName.ToLower(), colIndex++);
                        }
                    }
                    //如果表名无效，那么低层外部调用会抛出异常
                    catch
                    {
                    }
                    //遍历每个属性
                    foreach (PropertyInfo targetProp in targetProps)
                    {
                        //对每个属性仅“小写字符串”比较
                        String lowerName = targetProp.Name.ToLower();
                        //如果有此名称的字段
                        if (tableFieldNames.ContainsKey(lowerName))
                        {
                            propVfpFieldInfoList.Add(new TableFieldInfo()
                            {
                                PropInfo = targetProp,
                                ColumnIndex = tableFieldNames[lowerName],
                            });
                        }
                    }
                }
            }

            try
            {
                //从VFP中获取记录的条数
                Int32 itemCount = Int32.MaxValue;
                try
                {
                    // No argument is passed here, unlike in MapList; if Length is missing, records
                    // are read until a call throws.
                    itemCount = (Int32)vfpBaseObjType.InvokeMember(
                        propName + "Length",
                        BindingFlags.GetProperty,
                        null,
                        vfpBaseObj,
                        null);
                }
                catch
                {
                    //如果条数仍是Int32.MaxValue，说明Length属性并不存在
                }
                //索引属性：数组第一个坐标是从1开始计算的记录号，第二个坐标是字段的位置
                Object[] indexes = new Object[2];
                //逐条从VFP取出记录
                for (Int32 rIndex = 1; rIndex <= itemCount; rIndex++)
                {
                    //创建新结果对象
                    Object resultItem = targetItemType.Assembly.CreateInstance(targetItemType.FullName);
                    //遍历每个需要映射的字段
                    foreach (TableFieldInfo propVfpField in propVfpFieldInfoList)
                    {
                        indexes[0] = rIndex;
                        indexes[1] = propVfpField.ColumnIndex;
                        Object vfpValue = vfpBaseObjType.InvokeMember(
                            propName,
                            BindingFlags.GetProperty,
                            null,
                            vfpBaseObj,
                            indexes);
                        //根据类型转换值
                        Object targetValue = ConvertVfpValue(propVfpField.PropInfo.PropertyType, vfpValue);
                        // Any exception from reading, converting or setting ends the whole table
                        // read at the outer catch.
                        propVfpField.PropInfo.SetValue(resultItem, targetValue, null);
                    }
                    // Added only once all fields are set, so a record that fails partway is left
                    // out.
                    resultList.Add(resultItem);
                }
            }
            catch
            {
            }
            return resultList;
        }

        /// <summary>
        /// Creates the target by its full type name and fills each public instance property from
        /// the COM object. The table attribute is checked before the list test, so an attributed
        /// List goes to MapTable. A failing scalar read or conversion is not caught here and
        /// reaches the caller.
        /// </summary>
        private Object MapObj(Type targetObjType, Object vfpObj)
        {
            //本类型
            Object targetObj = targetObjType.Assembly.CreateInstance(targetObjType.FullName);
            Type curObjType = vfpObj.GetType();

            PropertyInfo[] props = targetObjType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty);
            foreach (PropertyInfo prop in props)
            {
                Object resultValue;
                //如果属性是“数据表”类型
                Object[] tableAttrs = prop.GetCustomAttributes(typeof(VfpTableAttribute), true);
                if (tableAttrs.Length > 0)
                {
                    resultValue = MapTable(prop.PropertyType, vfpObj, prop.Name, (VfpTableAttribute)tableAttrs[0]);
                }
                //如果属性是List类型
                else if (typeof(IList).IsAssignableFrom(prop.PropertyType))
                {
                    resultValue = MapList(prop.PropertyType, vfpObj, prop.Name, null);
                }
                else
                {
                    //尝试从源对象中取值
                    Object vfpValue = curObjType.InvokeMember(
                        prop.Name,
                        BindingFlags.GetProperty,
                        null,
                        vfpObj,
                        null);
                    resultValue = ConvertVfpValue(prop.PropertyType, vfpValue);
                }
                // A null result is assigned too, so a list property that could not be mapped ends
                // up null.
                prop.SetValue(targetObj, resultValue, null);    //没有Index，就默认传null
            }
            return targetObj;
        }

        /// <summary>
        /// Dispatches on the target's TypeCode. Primitives, Decimal, DateTime and String go through
        /// Convert.ChangeType; for example, a Double 3.7 read into an Int32 property becomes 4.
        /// Codes not listed, such as DBNull or Empty, give null.
        /// </summary>
        private Object ConvertVfpValue(Type targetValueType, Object vfpValue)
        {
            switch (Type.GetTypeCode(targetValueType))
            {
                case TypeCode.Object:
                    //目标类型为Object且值不是COM对象时，按值的实际类型转换，其余情况按对象映射
                    if (targetValueType == typeof(Object) && vfpValue.GetType().FullName != "System.__ComObject")
                    {
                        return ConvertVfpValue(vfpValue.GetType(), vfpValue);
                    }
                    else
                    {
                        return MapObj(targetValueType, vfpValue);
                    }
                case TypeCode.Boolean:
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.DateTime:
                case TypeCode.String:
                    return Convert.ChangeType(vfpValue, targetValueType);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Pairs a target property with the column position it is read from.
        /// </summary>
        private class TableFieldInfo
        {
            public PropertyInfo PropInfo { get; set; }
            public Int32 ColumnIndex { get; set; }
        }
    }

    /// <summary>
    /// 标识用于映射VFP数据表的类型，可以把此特性追加在属性上
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public abstract class VfpTableAttribute : Attribute
    {
    }

    /// <summary>
    /// VfpNamedColumnTableAttribute按表的字段名获取数据
    /// </summary>
    public class VfpNamedColumnTableAttribute : VfpTableAttribute
    {
        /// <summary>
        /// Passed to the field-name callback to learn this table's columns.
        /// </summary>
        private String _tableName;
        public String TableName
        {
            get { return _tableName; }
        }

        //构造函数
        public VfpNamedColumnTableAttribute(String tableName)
        {
            _tableName = tableName;
        }
    }

    /// <summary>
    /// VfpIndexedColumnTableAttribute按列索引获取数据
    /// </summary>
    public class VfpIndexedColumnTableAttribute : VfpTableAttribute
    {
        /// <summary>
        /// Upper limit for column-index attributes; MapTable ignores any higher index.
        /// </summary>
        private Int32 _columnCount;
        public Int32 ColumnCount
        {
            get { return _columnCount; }
        }

        //构造函数
        public VfpIndexedColumnTableAttribute(Int32 columnCount)
        {
            _columnCount = columnCount;
        }
    }

    /// <summary>
    /// Gives a table-item property its column position; it is read only under
    /// VfpIndexedColumnTableAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class VfpIndexedColumnTableFieldAttribute : Attribute
    {
        private Int32 _columnIndex;
        public Int32 ColumnIndex
        {
            get { return _columnIndex; }
        }

        //构造函数
        public VfpIndexedColumnTableFieldAttribute(Int32 columnIndex)
        {
            _columnIndex = columnIndex;
        }
    }
}
