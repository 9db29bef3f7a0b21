// Stand-in: the query side of an in-memory Dynamics CRM organisation (QueryExpression and FetchXML); not the real server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace CrmStandIn
{
    /// <summary>
    /// Runs one query over the organisation's records: inner and outer link-entities, nested filters,
    /// orders, paging and top count, and the FetchXML forms the programs send (including aggregate counts).
    /// The caller holds the organisation's lock.
    /// </summary>
    internal sealed class QueryEngine
    {
        private const int MaxPageSize = 5000;
        private const int AggregateLimit = 50000;

        private readonly StandInOrganization org;
        /// <summary>Alias to entity: "" is the query's own entity.</summary>
        private readonly Dictionary<string, EntityDef> aliases = new Dictionary<string, EntityDef>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<LinkEntity, string> linkAliases = new Dictionary<LinkEntity, string>();

        public QueryEngine(StandInOrganization org)
        {
            this.org = org;
        }

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            switch (query)
            {
                case QueryExpression expression:
                    return Run(expression);
                case FetchExpression fetch:
                    return Fetch(fetch.Query);
                default:
                    throw Faults.Create(Faults.InvalidArgument, $"The query type {query?.GetType().Name} is not supported by the stand-in.");
            }
        }

        /// <summary>The stored records of the query's own entity that match it (joins and criteria), for BulkDelete.</summary>
        public List<Entity> MatchingRecords(QueryExpression query) =>
            Match(query).Select(row => row[""]).Distinct().ToList();

        private EntityCollection Run(QueryExpression query)
        {
            EntityDef def = org.Def(query.EntityName);
            List<Dictionary<string, Entity>> rows = Match(query);
            IEnumerable<Dictionary<string, Entity>> ordered = rows;
            // Only the orders on the query's own entity are applied. Orders set on link-entities
            // are ignored here, while the real service also sorts by them.
            foreach (OrderExpression order in query.Orders)
            {
                string column = org.Column(def, order.AttributeName);
                Func<Dictionary<string, Entity>, object> key = row => row[""].GetAttributeValue<object>(column);
                var comparer = Comparer<object>.Create(CompareForSort);
                ordered = ordered is IOrderedEnumerable<Dictionary<string, Entity>> sorted
                    ? (order.OrderType == OrderType.Descending ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer))
                    : (order.OrderType == OrderType.Descending ? ordered.OrderByDescending(key, comparer) : ordered.OrderBy(key, comparer));
            }
            List<Entity> all = ordered.Select(row => Project(query, def, row)).ToList();
            if (query.Distinct)
                all = all.GroupBy(e => string.Join("|", e.Attributes.Select(a => a.Key + "=" + Values.Text(a.Value)))).Select(g => g.First()).ToList();

            var result = new EntityCollection { EntityName = def.Name };
            if (query.TopCount.HasValue)
            {
                result.Entities.AddRange(all.Take(query.TopCount.Value));
                return result;
            }

            bool paged = query.PageInfo != null && query.PageInfo.Count > 0;
            int size = paged ? Math.Min(query.PageInfo.Count, MaxPageSize) : MaxPageSize;
            int page = paged ? Math.Max(1, query.PageInfo.PageNumber) : 1;
            // Paging here uses the page number alone, and any PagingCookie the caller sends back
            // is never read. The real service uses the cookie to continue after the last record of
            // the previous page, so the cookie built below is only for show.
            List<Entity> slice = all.Skip((page - 1) * size).Take(size).ToList();
            result.Entities.AddRange(slice);
            result.MoreRecords = all.Count > page * size;
            if (paged || result.MoreRecords)
            {
                result.PagingCookie = slice.Count == 0
                    ? $"<cookie page=\"{page}\" />"
                    : $"<cookie page=\"{page}\"><{def.PrimaryId} last=\"{slice.Last().Id:B}\" first=\"{slice.First().Id:B}\" /></cookie>";
            }
            return result;
        }

        /// <summary>Joined rows (alias to record; a null record for an unmatched outer join) that pass the criteria.</summary>
        private List<Dictionary<string, Entity>> Match(QueryExpression query)
        {
            EntityDef def = org.Def(query.EntityName);
            aliases[""] = def;
            IEnumerable<Dictionary<string, Entity>> rows = org.Rows(def.Name)
                .Select(e => new Dictionary<string, Entity>(StringComparer.OrdinalIgnoreCase) { [""] = e }).ToList();
            foreach (LinkEntity link in query.LinkEntities)
                rows = Join(rows, link, "");
            return rows.Where(row => Matches(query.Criteria, row, "")).ToList();
        }

        private IEnumerable<Dictionary<string, Entity>> Join(IEnumerable<Dictionary<string, Entity>> rows, LinkEntity link, string parentAlias)
        {
            EntityDef parent = aliases[parentAlias];
            EntityDef def = org.Def(link.LinkToEntityName);
            string alias = link.EntityAlias ?? link.LinkToEntityName + (linkAliases.Count + 1);
            linkAliases[link] = alias;
            aliases[alias] = def;
            string from = org.Column(parent, link.LinkFromAttributeName);
            string to = org.Column(def, link.LinkToAttributeName);

            var joined = new List<Dictionary<string, Entity>>();
            foreach (Dictionary<string, Entity> row in rows.ToList())
            {
                object key = row[parentAlias]?.GetAttributeValue<object>(from);
                bool any = false;
                foreach (Entity candidate in org.Rows(def.Name))
                {
                    if (key == null || !Values.AreEqual(key, candidate.GetAttributeValue<object>(to)))
                        continue;
                    var next = new Dictionary<string, Entity>(row, StringComparer.OrdinalIgnoreCase) { [alias] = candidate };
                    if (!Matches(link.LinkCriteria, next, alias))
                        continue;
                    joined.Add(next);
                    any = true;
                }
                if (!any && link.JoinOperator == JoinOperator.LeftOuter)
                    joined.Add(new Dictionary<string, Entity>(row, StringComparer.OrdinalIgnoreCase) { [alias] = null });
            }

            IEnumerable<Dictionary<string, Entity>> result = joined;
            foreach (LinkEntity nested in link.LinkEntities)
                result = Join(result, nested, alias);
            return result;
        }

        private bool Matches(FilterExpression filter, Dictionary<string, Entity> row, string alias)
        {
            if (filter == null)
                return true;
            List<bool> results = filter.Conditions.Select(c => Matches(c, row, alias))
                .Concat(filter.Filters.Select(f => Matches(f, row, alias))).ToList();
            if (results.Count == 0)
                return true;
            return filter.FilterOperator == LogicalOperator.Or ? results.Any(r => r) : results.All(r => r);
        }

        private bool Matches(ConditionExpression condition, Dictionary<string, Entity> row, string alias)
        {
            if (condition.EntityName != null && aliases.ContainsKey(condition.EntityName))
                alias = condition.EntityName;
            string column = org.Column(aliases[alias], condition.AttributeName);
            object value = row.TryGetValue(alias, out Entity record) ? record?.GetAttributeValue<object>(column) : null;
            List<object> args = Flatten(condition.Values);
            object first = args.FirstOrDefault();

            switch (condition.Operator)
            {
                case ConditionOperator.Equal: return Values.AreEqual(value, first);
                case ConditionOperator.NotEqual: return value != null && !Values.AreEqual(value, first);
                case ConditionOperator.GreaterThan: return Values.Compare(value, first) > 0;
                case ConditionOperator.GreaterEqual: return Values.Compare(value, first) >= 0;
                case ConditionOperator.LessThan: return Values.Compare(value, first) < 0;
                case ConditionOperator.LessEqual: return Values.Compare(value, first) <= 0;
                case ConditionOperator.In: return args.Any(a => Values.AreEqual(value, a));
                case ConditionOperator.NotIn: return value != null && !args.Any(a => Values.AreEqual(value, a));
                case ConditionOperator.Null: return value == null;
                case ConditionOperator.NotNull: return value != null;
                case ConditionOperator.Like: return value != null && Like(value, Values.Text(first));
                case ConditionOperator.NotLike: return value != null && !Like(value, Values.Text(first));
                case ConditionOperator.BeginsWith: return value != null && Like(value, Values.Text(first) + "%");
                case ConditionOperator.EndsWith: return value != null && Like(value, "%" + Values.Text(first));
                // The real service also accepts operators this stub lacks, such as Between,
                // Contains and the date operators like On, Today or LastXDays. Here each of them
                // raises an InvalidArgument fault.
                default:
                    throw Faults.Create(Faults.InvalidArgument, $"The condition operator {condition.Operator} is not supported by the stand-in.");
            }
        }

        private static bool Like(object value, string pattern)
        {
            // Only % and _ act as wildcards in this stub. SQL Server's LIKE, which the real
            // service uses, also treats [ ] as a character class, but here the brackets are
            // escaped and matched literally.
            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Values.Text(value), regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>Condition values, with arrays and lists passed as one value spread out.</summary>
        private static List<object> Flatten(IEnumerable values)
        {
            var list = new List<object>();
            foreach (object v in values)
            {
                if (v is IEnumerable items && !(v is string) && !(v is byte[]))
                    list.AddRange(items.Cast<object>());
                else
                    list.Add(v);
            }
            return list;
        }

        private static int CompareForSort(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            return Values.Compare(a, b) ?? 0;
        }

        private Entity Project(QueryExpression query, EntityDef def, Dictionary<string, Entity> row)
        {
            Entity entity = org.CopyOut(def, row[""], query.ColumnSet);
            AddLinkColumns(entity, query.LinkEntities, row);
            return entity;
        }

        private void AddLinkColumns(Entity entity, IEnumerable<LinkEntity> links, Dictionary<string, Entity> row)
        {
            foreach (LinkEntity link in links)
            {
                string alias = linkAliases[link];
                Entity record = row[alias];
                if (record != null && link.Columns != null)
                {
                    IEnumerable<string> columns = link.Columns.AllColumns
                        ? record.Attributes.Keys.ToList()
                        : link.Columns.Columns.Select(c => org.Column(aliases[alias], c));
                    foreach (string column in columns)
                    {
                        object value = record.GetAttributeValue<object>(column);
                        if (value != null)
                            entity[alias + "." + column] = new AliasedValue(record.LogicalName, column, org.CopyOut(value));
                    }
                }
                AddLinkColumns(entity, link.LinkEntities, row);
            }
        }

        #region FetchXML

        private EntityCollection Fetch(string fetchXml)
        {
            XElement fetch = XElement.Parse(fetchXml);
            XElement root = fetch.Element("entity");
            var query = new QueryExpression((string)root.Attribute("name"))
            {
                ColumnSet = new ColumnSet(),
                Distinct = (string)fetch.Attribute("distinct") == "true",
            };
            var aggregates = new List<XElement>();
            ReadEntityChildren(root, query.ColumnSet, query.Criteria, query.LinkEntities, query.Orders, aggregates);

            if ((string)fetch.Attribute("aggregate") != "true")
            {
                // In an aggregate fetch, top, count and page are skipped in this stub, so the
                // count covers every matching row.
                if (fetch.Attribute("top") != null)
                    query.TopCount = (int)fetch.Attribute("top");
                if (fetch.Attribute("count") != null)
                    query.PageInfo = new PagingInfo { Count = (int)fetch.Attribute("count"), PageNumber = (int?)fetch.Attribute("page") ?? 1 };
                return Run(query);
            }

            // Only count and countcolumn are sent by the programs; the answer is one row of aliased values.
            List<Dictionary<string, Entity>> rows = Match(query);
            if (rows.Count > AggregateLimit)
                throw Faults.Create(Faults.AggregateLimit, "AggregateQueryRecordLimit exceeded. Cannot perform this operation.");
            var result = new EntityCollection { EntityName = query.EntityName };
            var entity = new Entity(query.EntityName);
            foreach (XElement attribute in aggregates)
            {
                string function = (string)attribute.Attribute("aggregate");
                // This stub always resolves an aggregate column against the query's own entity,
                // even when the attribute sits inside a link-entity. The real service counts the
                // linked entity's column instead.
                string column = org.Column(aliases[""], (string)attribute.Attribute("name"));
                IEnumerable<object> values = rows.Select(r => r[""].GetAttributeValue<object>(column));
                // Only count and countcolumn work here. The real service also handles sum, avg,
                // min and max, which raise a fault in this stub. Groupby attributes have no
                // aggregate attribute, so they fall into the ordinary column set and are never
                // grouped on. The answer is therefore always a single row.
                if (function == "countcolumn")
                    values = values.Where(v => v != null);
                else if (function != "count")
                    throw Faults.Create(Faults.InvalidArgument, $"The aggregate '{function}' is not supported by the stand-in.");
                if ((string)attribute.Attribute("distinct") == "true")
                    values = values.Select(Values.Text).Distinct();
                entity[(string)attribute.Attribute("alias") ?? column] = new AliasedValue(query.EntityName, column, values.Count());
            }
            result.Entities.Add(entity);
            return result;
        }

        private static void ReadEntityChildren(XElement element, ColumnSet columns, FilterExpression criteria,
            DataCollection<LinkEntity> links, DataCollection<OrderExpression> orders, List<XElement> aggregates)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "attribute":
                        // An attribute inside a link-entity lands in the same aggregates list as
                        // the root's own attributes. Its place in the tree is not kept.
                        if (child.Attribute("aggregate") != null)
                            aggregates.Add(child);
                        else
                            columns.AddColumn((string)child.Attribute("name"));
                        break;
                    case "all-attributes":
                        columns.AllColumns = true;
                        break;
                    case "filter":
                        criteria.Filters.Add(ReadFilter(child));
                        break;
                    case "order":
                        orders.Add(new OrderExpression((string)child.Attribute("attribute"),
                            (string)child.Attribute("descending") == "true" ? OrderType.Descending : OrderType.Ascending));
                        break;
                    case "link-entity":
                        // In FetchXML 'from' names the linked entity's attribute and 'to' the parent's.
                        var link = new LinkEntity((string)element.Attribute("name"), (string)child.Attribute("name"),
                            (string)child.Attribute("to"), (string)child.Attribute("from"),
                            (string)child.Attribute("link-type") == "outer" ? JoinOperator.LeftOuter : JoinOperator.Inner)
                        {
                            EntityAlias = (string)child.Attribute("alias"),
                            Columns = new ColumnSet(),
                        };
                        ReadEntityChildren(child, link.Columns, link.LinkCriteria, link.LinkEntities, link.Orders, aggregates);
                        links.Add(link);
                        break;
                }
            }
        }

        private static FilterExpression ReadFilter(XElement element)
        {
            var filter = new FilterExpression((string)element.Attribute("type") == "or" ? LogicalOperator.Or : LogicalOperator.And);
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName == "filter")
                {
                    filter.Filters.Add(ReadFilter(child));
                }
                else if (child.Name.LocalName == "condition")
                {
                    var condition = new ConditionExpression
                    {
                        EntityName = (string)child.Attribute("entityname"),
                        AttributeName = (string)child.Attribute("attribute"),
                        Operator = FetchOperator((string)child.Attribute("operator")),
                    };
                    if (child.Attribute("value") != null)
                        condition.Values.Add((string)child.Attribute("value"));
                    foreach (XElement value in child.Elements("value"))
                        condition.Values.Add(value.Value);
                    filter.Conditions.Add(condition);
                }
            }
            return filter;
        }

        private static ConditionOperator FetchOperator(string name)
        {
            switch (name)
            {
                case "eq": return ConditionOperator.Equal;
                case "ne":
                case "neq": return ConditionOperator.NotEqual;
                case "gt": return ConditionOperator.GreaterThan;
                case "ge": return ConditionOperator.GreaterEqual;
                case "lt": return ConditionOperator.LessThan;
                case "le": return ConditionOperator.LessEqual;
                case "in": return ConditionOperator.In;
                case "not-in": return ConditionOperator.NotIn;
                case "null": return ConditionOperator.Null;
                case "not-null": return ConditionOperator.NotNull;
                case "like": return ConditionOperator.Like;
                case "not-like": return ConditionOperator.NotLike;
                case "begins-with": return ConditionOperator.BeginsWith;
                case "ends-with": return ConditionOperator.EndsWith;
                default:
                    throw Faults.Create(Faults.InvalidArgument, $"The FetchXML operator '{name}' is not supported by the stand-in.");
            }
        }

        #endregion
    }

    /// <summary>Compares values the way CRM compares them in conditions and joins.</summary>
    internal static class Values
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static bool AreEqual(object a, object b) => Compare(a, b) == 0;

        /// <summary>
        /// Lookups compare by id, option sets by number, money by amount; a GUID text equals its Guid; dates compare
        /// in UTC (a date without a zone is the user's local time); text compares ignoring case. Null when the two
        /// cannot be compared (either is null, or one does not parse as the other's type).
        /// </summary>
        public static int? Compare(object a, object b)
        {
            a = Unwrap(a);
            b = Unwrap(b);
            if (a == null || b == null)
                return null;
            if (a is Guid || b is Guid)
                return Guid.TryParse(Text(a), out Guid ga) && Guid.TryParse(Text(b), out Guid gb) ? ga.CompareTo(gb) : (int?)null;
            if (a is DateTime || b is DateTime)
                return ToDate(a, out DateTime da) && ToDate(b, out DateTime db) ? da.CompareTo(db) : (int?)null;
            if (a is bool || b is bool)
                return ToBool(a, out bool ba) && ToBool(b, out bool bb) ? ba.CompareTo(bb) : (int?)null;
            if (IsNumber(a) || IsNumber(b))
                return ToDecimal(a, out decimal na) && ToDecimal(b, out decimal nb) ? na.CompareTo(nb) : (int?)null;
            return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }

        public static string Text(object value) => Convert.ToString(Unwrap(value), Invariant);

        public static DateTime ToUtc(DateTime value) =>
            value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();

        private static object Unwrap(object value)
        {
            switch (value)
            {
                case EntityReference r: return r.Id;
                case OptionSetValue o: return o.Value;
                case Money m: return m.Value;
                case AliasedValue a: return Unwrap(a.Value);
                case Enum e: return Convert.ToInt32(e, Invariant);
                default: return value;
            }
        }

        private static bool IsNumber(object v) => v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float;

        private static bool ToDate(object v, out DateTime result)
        {
            if (v is DateTime d)
            {
                result = ToUtc(d);
                return true;
            }
            bool ok = DateTime.TryParse(Text(v), Invariant, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal, out result);
            return ok;
        }

        private static bool ToBool(object v, out bool result)
        {
            if (v is bool b)
            {
                result = b;
                return true;
            }
            string text = Text(v).Trim();
            result = text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            return result || text == "0" || text.Equals("false", StringComparison.OrdinalIgnoreCase);
        }

        private static bool ToDecimal(object v, out decimal result)
        {
            if (IsNumber(v))
            {
                result = Convert.ToDecimal(v, Invariant);
                return true;
            }
            return decimal.TryParse(Text(v), NumberStyles.Float, Invariant, out result);
        }
    }

    /// <summary>Errors raised the way the CRM organisation service raises them.</summary>
    internal static class Faults
    {
        public const int DoesNotExist = unchecked((int)0x80040217);
        public const int EntityNotFound = unchecked((int)0x80041002);
        public const int NoAttribute = unchecked((int)0x80041103);
        public const int Duplicate = unchecked((int)0x80040237);
        public const int InvalidArgument = unchecked((int)0x80040203);
        public const int AggregateLimit = unchecked((int)0x8004E023);
        public const int ImportFileInvalid = unchecked((int)0x80048060);

        public static FaultException<OrganizationServiceFault> Create(int errorCode, string message) =>
            new FaultException<OrganizationServiceFault>(
                new OrganizationServiceFault { ErrorCode = errorCode, Message = message, Timestamp = DateTime.UtcNow },
                new FaultReason(message));
    }
}
