using Elrevia.Eco.Internal.BoldOclLightWeightNodes;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Internal.BoldSqlNodes;
using Resolver = Elrevia.Eco.Internal.BoldSqlNodesResolver.TBoldSqlNodesResolver;

namespace Elrevia.Eco.Internal.BoldSqlQueryGenerator
{
	/// <summary>
	/// Builds the SQL query of an OCL condition: the SQL nodes are built from the leaves up, each member resolved
	/// to its column in the table of the class that declares it (joined to the object's row by its id; an
	/// embedded single end leads to the row of the object it holds), each operation by its symbol. The condition
	/// must give a collection of objects. Written from its caller, the default system mapper.
	/// </summary>
	public class TBoldSqlQueryGenerator
	{
		readonly TBoldSystemDefaultMapper mapper;
		readonly TBoldSQLNameSpace nameSpace = new TBoldSQLNameSpace();

		public TBoldSqlQueryGenerator(TBoldSystemDefaultMapper Mapper)
		{
			mapper = Mapper;
		}

		public TBoldSQLNameSpace NameSpace => nameSpace;
		public TBoldSystemDefaultMapper Mapper => mapper;

		public TBoldSQLQuery GenerateQuery(TBoldOclCondition Condition)
		{
			TBoldSqlNode root = new Resolver().Resolve(Condition.RootNode);
			Generate(root);
			if (!root.HasQuery)
				throw Resolver.NotAllowed(root.Position, Condition.OclExpr);
			return root.Query;
		}

		internal void Generate(TBoldSqlNode Node)
		{
			switch (Node)
			{
				case TBoldSqlIteration iteration:
					Generate(iteration.Args[0]);
					if (!iteration.Args[0].HasQuery)
						throw Resolver.NotAllowed(iteration.Position, iteration.OperationName);
					iteration.Symbol.BindLoopVar(iteration);
					for (int i = 1; i < iteration.Args.Count; i++)
						Generate(iteration.Args[i]);
					iteration.Symbol.BuildWCFOrQuery(iteration, nameSpace);
					break;
				case TBoldSqlOperation operation:
					foreach (TBoldSqlNode arg in operation.Args)
						Generate(arg);
					operation.Symbol.BuildWCFOrQuery(operation, nameSpace);
					break;
				case TBoldSqlVariableReference reference:
					reference.Table = reference.Binding.Table;
					reference.RowQuery = reference.Binding.RowQuery;
					reference.TopSortedIndex = reference.Binding.TopSortedIndex;
					reference.WCF = reference.Table == null ? null : new TBoldSQLWCFColumnRef(reference.Table, TBoldSystemDefaultMapper.IDCOLUMN);
					break;
				case TBoldSqlMember member:
					Generate(member.MemberOf);
					ResolveMember(member);
					break;
				case TBoldSqlTypeNode type:
					TBoldObjectDefaultMapper classMapper = mapper.ObjectPersistenceMappers[type.TopSortedIndex] as TBoldObjectDefaultMapper;
					if (classMapper == null)
						throw Resolver.NotAllowed(type.Position, mapper.MoldModel.Classes[type.TopSortedIndex].name);
					type.TableName = classMapper.Table.SQLName;
					type.DbType = classMapper.BoldDbType;
					foreach (Elrevia.Eco.Internal.BoldPMappers.TBoldObjectPersistenceMapper other in mapper.ObjectPersistenceMappers)
						if (other is TBoldObjectDefaultMapper sub && sub.MoldClass.ChildTo(classMapper.MoldClass))
							type.DbTypes.Add(sub.BoldDbType);
					break;
				case TBoldSqlLiteral literal:
					// A number's parameter is cast to its type: an engine can't tell an untyped parameter's type in arithmetic.
					literal.WCF = new TBoldSQLWCFParameter(nameSpace, literal.Value, literal.Value is int ? "INTEGER" : literal.Value is double ? "DOUBLE PRECISION" : null);
					break;
			}
		}

		void ResolveMember(TBoldSqlMember Member)
		{
			TBoldSqlNode owner = Member.MemberOf;
			TBoldObjectDefaultMapper objectMapper = owner.TopSortedIndex < 0 ? null : mapper.ObjectPersistenceMappers[owner.TopSortedIndex] as TBoldObjectDefaultMapper;
			TBoldMemberDefaultMapper memberMapper = objectMapper == null || owner.Table == null ? null : objectMapper.MemberPersistenceMappers[Member.MemberIndex] as TBoldMemberDefaultMapper;
			// An embedded end's first column holds the id it leads to (an ordered end's second its place).
			if (memberMapper == null || memberMapper.ColumnCount != 1 && !(memberMapper is TBoldEmbeddedSingleLinkDefaultMapper))
				throw Resolver.NotAllowed(Member.Position, Member.MemberName);
			string tableName = objectMapper.MapperOf(memberMapper.MoldMember.MoldClass).Table.SQLName;
			TBoldSQLTableReference table = tableName == owner.Table.TableName ? owner.Table : owner.RowQuery.JoinTable(tableName, owner.Table, TBoldSystemDefaultMapper.IDCOLUMN);
			string column = memberMapper.ColumnDescriptions[0].SQLName;
			Member.WCF = new TBoldSQLWCFColumnRef(table, column);
			// A Boolean stored as another type is a test of its true value, which every engine takes as a condition.
			if (memberMapper.BooleanTrueString != "")
				Member.WCF = new TBoldSQLWCFUnary("", Member.WCF, " = " + memberMapper.BooleanTrueString);
			if (memberMapper is TBoldEmbeddedSingleLinkDefaultMapper link)
			{
				// The end leads to the object it holds: its row is the other class's, joined by the column.
				Member.TopSortedIndex = link.OtherClassIndex;
				Member.RowQuery = owner.RowQuery;
				Member.Join = () => owner.RowQuery.JoinTable(((TBoldObjectDefaultMapper)mapper.ObjectPersistenceMappers[link.OtherClassIndex]).Table.SQLName, table, column);
			}
		}
	}
}
