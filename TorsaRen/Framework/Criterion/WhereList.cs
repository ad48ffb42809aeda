/*
 * Holds a tree of query conditions: WhereList is a list of IWhereNode items that may themselves be
 * WhereLists. GetSqlWhere renders each child, joins the results by ComposeKind and wraps them in
 * parentheses, so nesting becomes grouped SQL. Query options such as MaxResults, distinct results
 * and total count travel with the list. The XML support writes the options as elements and each
 * item as its type name plus hex-encoded XmlSerializer output, and ReadXml resolves that type name
 * to rebuild the item. WhereListApply gathers conditions from a Windows Forms container's direct
 * child controls, and WhereListConvert packs MaxResults and the items into one "LIW"-prefixed
 * string and parses it back.
 */
using System;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.DB;
using TorsaRen;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Web.Services;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// where集合类
    /// </summary>
    [Serializable,WebService(Namespace = "http://www.sample-vendor.example"),XmlSchemaProvider("GetWhereListSchema")]
	public class WhereList:List<IWhereNode>,IWhereNode,ISqlWhereProvider,IXmlSerializable
    {
        #region 属性
        /// <summary>
        /// 绑定标志(可以为空)
        /// </summary>
        public string Bind{get;set;}

        /// <summary>
        /// 最大结果数(0不限制)
        /// </summary>
        public int MaxResults{get;set;}

        /// <summary>
        /// 是否需要去重
        /// </summary>
        public bool IsDistinctResults{get;set;}

        /// <summary>
        /// 是否需要查询总数(需要做特殊处理,可能会有性能损失) 
        /// </summary>
        public bool GetTotalCount{get;set;}

        /// <summary>
        /// 查询总数(仅在GetTotalCount下有效)
        /// </summary>
        public int TotalCount{get;set;}

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled
        {
            // True as soon as one non-null child is enabled. An empty list, or one holding only
            // disabled or null items, reports false, so a nested empty group counts as disabled.
            get
            {
                foreach (IWhereNode node in this)
                {
                    if (node != null && node.Enabled)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 组合方式
        /// </summary>
		public WhereNodeComposeKind ComposeKind
		{
			// Read by GetSqlWhere, where And joins children with " And " and every other value
			// joins them with " Or ", and by AddAndNode to decide whether a regrouping is needed.
			get;set;
		}

        /// <summary>
        /// 获取指定Bind的where值(没有则返回null)
        /// </summary>
        /// <param name="bind"></param>
        /// <returns></returns>
        public IWhereNode this[string bind]
        {
            // Linear search that returns the first non-null direct item whose Bind equals the
            // argument by ordinal string equality. A null argument matches the first item whose
            // Bind is null, and nested lists are not searched inside.
            get
            {
                for (int i = 0; i < Count; i++)
                {
                    if (this[i] != null && this[i].Bind == bind)
                        return this[i];
                }
                return null;
            }
        }

        #endregion


        public WhereList():base()
        {
        }

        /// <summary>
        /// Sets only MaxResults, so ComposeKind keeps the enum's default value.
        /// </summary>
        public WhereList(int maxResults)
        {
            this.MaxResults=maxResults;
        }

        public WhereList(WhereNodeComposeKind composeKind,int maxResults):this()
        {
            ComposeKind=composeKind;
            MaxResults=maxResults;
        }

        /// <summary>
        /// Copies the non-null items of the source, and a null collection gives an empty list. When
        /// the source is itself a WhereList, Bind, ComposeKind, MaxResults and IsDistinctResults
        /// are copied too, while GetTotalCount and TotalCount keep their defaults. The item
        /// references are shared with the source, not cloned.
        /// </summary>
        public WhereList(IEnumerable<IWhereNode> collection)
            : base()
        {
            if (collection != null)
            {
                foreach (IWhereNode node in collection)
                {
                    if (node != null)
                        base.Add(node);
                }
                if (collection is WhereList)
                {
                    WhereList list = collection as WhereList;
                    this.Bind = list.Bind;
                    this.ComposeKind = list.ComposeKind;
                    this.MaxResults = list.MaxResults;
                    this.IsDistinctResults = list.IsDistinctResults;
                }
            }
        }

        /// <summary>
        /// The node array is passed on as a plain sequence, so the list takes the non-null nodes
        /// and keeps default options, since an array is never a WhereList.
        /// </summary>
        public WhereList(params WhereNodeBase[] nodes)
            : this((IEnumerable<IWhereNode>)nodes)
        {
        }

        /// <summary>
        /// 添加新的元素
        /// </summary>
        /// <param name="value"></param>
        /// <remarks>(会过滤空对象)</remarks>
        public WhereList Add(IWhereNode value)
        {
            // Null is dropped silently, and the list itself is returned so calls can be chained,
            // e.g. list.Add(a).Add(b). This method hides List.Add, so adds made through a
            // List<IWhereNode> or ICollection reference reach the base method and do not filter
            // null.
            if (value != null)
                base.Add(value);
            return this;
        }


        /// <summary>
        /// 克隆结果
        /// </summary>
        /// <returns></returns>
        public IWhereNode Clone()
        {
            // The items are cloned and Bind, ComposeKind, MaxResults and the query flags are copied;
            // TotalCount stays at its default.
            WhereList newWhereList = new WhereList(ComposeKind, MaxResults);
            newWhereList.Bind = Bind;
            newWhereList.IsDistinctResults = IsDistinctResults;
            newWhereList.GetTotalCount = GetTotalCount;
            for (int i = 0; i < Count; i++)
            {
                // Each item is cloned through its own Clone, so nested WhereLists clone their own
                // items in turn.
                newWhereList.Add(this[i].Clone());
            }
            return newWhereList;
        }

        /// <summary>
        /// 判断指定的条件是否存在
        /// </summary>
        /// <param name="bind"></param>
        /// <returns></returns>
        public bool Exist(string bind)
        {
            // Uses the same match rule as the string indexer: ordinal equality on the Bind of
            // direct, non-null items only.
            foreach (IWhereNode node in this)
            {
                if (node!=null && bind == node.Bind)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 尝试删除指定bind
        /// </summary>
        /// <param name="bind"></param>
        /// <returns>删除项数</returns>
        public int TryRemove(string bind)
        {
            int removeCount = 0;
            for (int i = 0; i < Count; i++)
            {
                if (this[i] != null && this[i].Bind == bind)
                {
                    // After RemoveAt the following items shift down one place, so i is stepped
                    // back to test the item that moved into slot i. For example, with binds [x, x,
                    // y], removing "x" deletes both matches and returns 2.
                    RemoveAt(i);
                    removeCount++;
                    i--;
                }
            }
            return removeCount;
        }

        /// <summary>
        /// 获取Sql查询条件
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="bindToFieldName">绑定获取字段名回调函数</param>
        /// <param name="paras"></param>
        /// <returns></returns>
		public string GetSqlWhere(IDbDialect dbInfo,DlgBindToFieldInfo bindToFieldName,IList<KeyValue<string,object>> paras)
		{
			// Each non-null child renders its own condition through the same callback and
			// parameter list, empty or null results are skipped, and the rest are joined in list
			// order. For example, children giving "a = 1" and "b = 2" under And yield "(a = 1 And
			// b = 2)", and a single "a = 1" yields "(a = 1)".
			string strResult=null;
            // Without a callback each bind is used unchanged as the field name, and this
            // replacement is also passed down to nested children.
            if (bindToFieldName == null)
                bindToFieldName = new DlgBindToFieldInfo(DefaultBindToFieldName);
            foreach (IWhereNode node in this)
            {
                if (node != null)
                {
                    string strValue = node.GetSqlWhere(dbInfo, bindToFieldName, paras);
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        if (strResult == null)
                            strResult = strValue;
                        else
                            strResult = strResult + (ComposeKind == WhereNodeComposeKind.And ? " And " : " Or ") + strValue;
                    }
                }
            }
            // Null is returned rather than "()" when no child produced text, which lets a parent
            // WhereList skip this group entirely.
            if (strResult != null)
                strResult = "(" + strResult + ")";
			return strResult;
		}

        /// <summary>
        /// 默认的绑定获取字段名回调函数(值为绑定名)
        /// </summary>
        private FieldInfo DefaultBindToFieldName(string bind)
        {
            // The bind string becomes the full field name verbatim, with IsDefaultEqsDBNull set to
            // false.
            return new FieldInfo() { FieldFullName = bind, IsDefaultEqsDBNull = false };
        }

        /// <summary>
        /// 加一个and 节点,(支持与根相同元素(默认：or返回非旧的;and返回同旧的)
        /// </summary>
        /// <param name="item"></param>
        public void AddAndNode(IWhereNode item)
        {
            if (item == null)
                return;
            // In an And list the item is simply appended, because one more AND term keeps the
            // meaning.
            if (ComposeKind == WhereNodeComposeKind.And)
            {
                this.Add(item);
                return;
            }
            // For any other kind, the existing items move into a copy carrying the same options
            // and ComposeKind, and this list then becomes And over the new item and that copy. For
            // example, Or [a, b] plus c becomes And [c, Or [a, b]], which renders as (c And (a Or
            // b)). The copy must be made before Clear, because the copy constructor reads the
            // current items.
            WhereList newList = new WhereList(this);
            newList.ComposeKind = ComposeKind;
            Clear();
            Add(item);
            Add(newList);
            ComposeKind = WhereNodeComposeKind.And;
        }
        /// <summary>
        /// 从当前节点获取所有独立节点
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IWhereNode> EachItems()
        {
            // Lazy depth-first walk that replaces each nested WhereList with its leaves, in list
            // order. Null items are yielded as they are, because null is not a WhereList. Changing
            // the list while the sequence is being enumerated makes List's enumerator throw.
            foreach (IWhereNode node in this)
            {
                if (node is WhereList)
                {
                    foreach (IWhereNode subNode in (node as WhereList).EachItems())
                        yield return subNode;
                }
                else
                    yield return node;
            }
        }

        #region IWhereNode 成员
        /// <summary>
        /// 判断当前where是否满足对象的值要求
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool QueryValue(object value)
        {

            // Always throws, so a WhereList cannot be evaluated against a value directly.
            throw new Exception("该WhereList对象未实现IWhereNode接口中的QueryValue方法，无法直接获取Sql查询条件");
        }
        #endregion

        #region IXmlSerializable 成员
        public XmlSchema GetSchema()
        {
            // Null is returned because the XmlSchemaProvider attribute on the class points schema
            // generation to GetWhereListSchema.
            return null;
        }
        /// <summary>
        /// 用于wsdl.exe获取类型XML架构(作为参数传递到windows服务)
        /// </summary>
        /// <param name="schemaSet"></param>
        /// <returns></returns>
        public static XmlQualifiedName GetWhereListSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            // Builds a schema whose target namespace is the CLR namespace and whose complex type
            // is named after the class, declaring an optional string element and attributes from
            // the XML namespace. The qualified name returned below must match that type for the
            // provider to resolve it.
            string schema = string.Format(@"
					<xs:schema targetNamespace=""{0}"" elementFormDefault=""qualified"" xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
						<xs:complexType name=""{1}"">
							<xs:sequence>
								<xs:element name=""value"" type=""xs:string"" minOccurs=""0"" />
							</xs:sequence>
	                        <xs:anyAttribute namespace=""http://www.w3.org/XML/1998/namespace""/>
						</xs:complexType>
					</xs:schema>"
                , typeof(WhereList).Namespace, typeof(WhereList).Name);
            
            System.Xml.Schema.XmlSchema xs = System.Xml.Schema.XmlSchema.Read(new System.IO.StringReader(schema), null);

            schemaSet.XmlResolver = new System.Xml.XmlUrlResolver();
            schemaSet.Add(xs);

            return new XmlQualifiedName(typeof(WhereList).Name, typeof(WhereList).Namespace);

        }
        public void ReadXml(XmlReader reader)
        {
            // The starting depth limits the loop to this element's children, and an empty start
            // tag skips the loop so that only the final Read runs.
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            while (!isEmpty && reader.Read() && reader.MoveToContent() != XmlNodeType.None && reader.Depth > depth)
            {
                // Whers holds one Whe element per item, each carrying the text written by
                // GetItemStr. Items whose type cannot be resolved come back null and are left out.
                if (reader.LocalName == "Whers" && !reader.IsEmptyElement)
                {
                    reader.Read();
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        reader.ReadStartElement("Whe");
                        IWhereNode node = GetWhereAtom(reader.ReadString());
                        reader.ReadEndElement();
                        if (node != null)
                            this.Add(node);
                        reader.MoveToContent();
                    }
                }
                else
                {
                    // Any other child element is passed by name, with its text, to SetValue, so
                    // element order does not matter and unknown names are ignored.
                    reader.MoveToContent();
                    this.SetValue(reader.LocalName, reader.ReadString());
                }
            }
            // Consumes the end tag, or the empty start tag, so the caller's reader sits after this
            // element.
            reader.Read();
        }

        private void SetValue(string localName, string value)
        {
            // Fields are matched by exact element name, and each value passes through a Try helper
            // given a fallback: And for ComposeKind, and 0 or false for the numbers and the flag.
            if (localName == null)
                return;
            if (localName == "Bind")
                this.Bind = value;
            else if (localName == "ComposeKind")
                this.ComposeKind = ExEnum.TryGetValue<WhereNodeComposeKind>(value, WhereNodeComposeKind.And);
            else if (localName == "MaxResults")
                this.MaxResults = ExConvert.TryToInt32(value, 0);
            else if (localName == "GetTotalCount")
                this.GetTotalCount = ExConvert.TryToBoolean(value, false);
            else if (localName == "TotalCount")
                this.TotalCount = ExConvert.TryToInt32(value, 0);

        }
        public void WriteXml(XmlWriter writer)
        {
            // Writes the options as child elements in the order Bind, ComposeKind, MaxResults,
            // GetTotalCount, TotalCount, followed by Whers. ComposeKind is written by enum name
            // and the booleans as True or False, which SetValue parses back.
            writer.WriteStartElement("Bind");
            writer.WriteString(Bind);
            writer.WriteEndElement();
            writer.WriteStartElement("ComposeKind");
            writer.WriteString(ComposeKind.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("MaxResults");
            writer.WriteString(MaxResults.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("GetTotalCount");
            writer.WriteString(GetTotalCount.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("TotalCount");
            writer.WriteString(TotalCount.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Whers");
            // Each item becomes one Whe element. GetItemStr calls GetType on the item, so this
            // relies on the list holding no null, which Add's filter maintains.
            foreach (IWhereNode node in this)
            {
                writer.WriteStartElement("Whe");                
                writer.WriteString(GetItemStr(node));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// 获取where子项传输值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string GetItemStr(IWhereNode value)
        {
            // The type prefix uses FullName without the assembly name, so Type.GetType in
            // GetWhereAtom resolves it only for types in the calling assembly or the core library,
            // and other types are skipped on reading.
            string str = value.GetType().FullName + "||";
            XmlSerializer xSerializer = new XmlSerializer(value.GetType());
            MemoryStream mStream = new MemoryStream();
            xSerializer.Serialize(mStream, value);
            // Serialize leaves the stream positioned at its end, and rewinding to 0 is what lets
            // ReadToEnd return the XML rather than an empty string.
            mStream.Position = 0;  //秘诀
            StreamReader sReader = new StreamReader(mStream);
            // The XML text is hex-encoded before it is appended after the "||" separator, and
            // GetWhereAtom decodes it with HexStrToString.
            return str + ExConvertHex.GetHexStr(sReader.ReadToEnd());
        }

        private static IWhereNode GetWhereAtom(string strValue)
        {
            // Takes the type name ahead of the "||" separator and leaves the encoded payload in
            // strValue.
            string typeName = ExString.SafeCut(ref strValue, "||");
            Type type = Type.GetType(typeName);
            // An unknown type, or one that is not an IWhereNode, yields null rather than an
            // exception, and callers drop null items.
            if (type == null || !typeof(IWhereNode).IsAssignableFrom(type))
                return null;
            XmlSerializer xSerializer = new XmlSerializer(type);
            // DTD processing is prohibited and no resolver is set, so the payload cannot pull in
            // external entities or documents.
            XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            object value = xSerializer.Deserialize(XmlReader.Create(new StringReader(ExConvertHex.HexStrToString(strValue)), settings));
            return value as IWhereNode;
        }
        #endregion
    }

    /// <summary>
    /// Both methods accept any control and climb through its parents until one has child controls,
    /// returning null if none does. They then read only that container's direct children, not
    /// deeper descendants. For example, passing a text box with no children gathers the filters of
    /// the panel that holds it. The new list keeps the default ComposeKind and a MaxResults of 0.
    /// </summary>
    public static class WhereListApply
    {
        public static WhereList GetWhereList(System.Windows.Forms.Control ctl)
        {
            while (ctl != null && ctl.Controls.Count == 0)
                ctl = ctl.Parent;
            if (ctl == null)
                return null;
            WhereList whereList = new WhereList();
            foreach (System.Windows.Forms.Control cNew in ctl.Controls)
            {
                if (cNew is IWhereControl)
                {
                    IWhereNode node = (cNew as IWhereControl).Value;
                    // A child counts only when its Value is non-null, enabled and has a non-empty
                    // Bind.
                    if (node != null && node.Enabled && !string.IsNullOrEmpty(node.Bind))
                        whereList.Add(node);
                }
            }
            return whereList;
        }

        /// <summary>
        /// 获取父控件中能清空的查询列表
        /// </summary>
        public static WhereList GetRemWhereList(System.Windows.Forms.Control ctl)
        {
            while (ctl != null && ctl.Controls.Count == 0)
                ctl = ctl.Parent;
            if (ctl == null)
                return null;
            WhereList whereList = new WhereList();
            foreach (Control cNew in ctl.Controls)
            {
                if (cNew is ICanRemWhereControl)
                {
                    IWhereNode node = (cNew as ICanRemWhereControl).GetRemWhereNode();
                    // Unlike GetWhereList, this does not check Enabled: a node needs only to be
                    // non-null and to have a non-empty Bind.
                    if (node != null &&!string.IsNullOrEmpty(node.Bind))
                        whereList.Add(node);
                }
            }
            return whereList;
        }
    }

    /// <summary>
    /// where全局连结类
    /// </summary>
    public static class WhereListConvert
    {
        /// <summary>
        /// 将WhereList序列化成字符串值
        /// </summary>
        public static string ListToString(WhereList where)
        {
            // A null list maps to null, and an empty one becomes just "LIW" plus MaxResults in
            // hex. Only MaxResults and the items are encoded, so Bind, ComposeKind and the other
            // options come back as defaults from StringToList.
            if (where == null||where.Count==0)
            {
                return where == null ? null : "LIW" + ExConvertHex.GetHexStr(where.MaxResults);
            }
            else
            {
                List<string> list = new List<string>();
                foreach (IWhereNode atom in where)
                    list.Add(GetValueStr(atom));
                // The item strings are joined by the split helper with 'X' as separator, and
                // StringToList splits them again with the same settings.
                ExBuildStrListWithSplt exBuild = new ExBuildStrListWithSplt('X',true);
                return "LIW" + ExConvertHex.GetHexStr(where.MaxResults) + exBuild.ListToStr(list);
            }
        }

        /// <summary>
        /// 将字符串解析为WhereList
        /// </summary>
        public static WhereList StringToList(string value)
        {
            int maxResults=0;
            // A leading "LIW" marks the form that carries MaxResults. Text without it is read as a
            // bare item list, and MaxResults stays 0.
            if (value != null && value.StartsWith("LIW")) //版本处理
            {
                ExString.SafeCut(ref value, "LIW".Length);
                // Cuts the hex MaxResults off the front of value, with 0 as the fallback, and
                // leaves the item list in value.
                maxResults = ExConvertHex.TryCutInt32(ref value, 0);
            }
            ExBuildStrListWithSplt exSplt = new ExBuildStrListWithSplt('X',true);
            IList<string> list = exSplt.StrToList(value);
            WhereList whereList = new WhereList();
            if (list != null && list.Count > 0)
            {
                foreach (string str in list)
                {
                    // Entries whose type cannot be resolved come back null and are skipped, so the
                    // result may hold fewer items than were encoded.
                    IWhereNode atom = GetWhereAtom(str);
                    if (atom != null)
                        whereList.Add(atom);
                }
            }
            whereList.MaxResults=maxResults;
            return whereList;
        }

        private static string GetValueStr(IWhereNode value)
        {
            // Uses the same layout as WhereList's item string, the type's full name plus "||",
            // except that the XML follows as raw text, not hex.
            string str = value.GetType().FullName + "||";
            XmlSerializer xSerializer = new XmlSerializer(value.GetType());
            MemoryStream mStream = new MemoryStream();
            xSerializer.Serialize(mStream, value);
            mStream.Position = 0;  //秘诀
            StreamReader sReader = new StreamReader(mStream);
            return str + sReader.ReadToEnd();
        }

        private static IWhereNode GetWhereAtom(string strValue)
        {
            // Counterpart of GetValueStr: it resolves the type ahead of "||", rejects types that
            // are not IWhereNode, and deserializes the raw XML with DTDs prohibited and no
            // resolver.
            string typeName = ExString.SafeCut(ref strValue, "||");
            Type type = Type.GetType(typeName);
            if (type == null || !typeof(IWhereNode).IsAssignableFrom(type))
                return null;
            XmlSerializer xSerializer = new XmlSerializer(type);
            XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            object value = xSerializer.Deserialize(XmlReader.Create(new StringReader(strValue), settings));
            return value as IWhereNode;
        }

    }
}
