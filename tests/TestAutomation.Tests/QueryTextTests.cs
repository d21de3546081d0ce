/*
 * Unit tests of the SQL fragment parsers JoinClause, JoinClauseList and WhereClauseList. They
 * touch no database, so the class is outside the "Database" collection.
 */
using System;
using System.Linq;
using TestAutomation.AccessLayers;
using Xunit;

namespace TestAutomation.Tests
{
    public class QueryTextTests
    {
        [Fact]
        public void AJoinClauseIsSplitIntoItsTablesAndColumns()
        {
            JoinClause join = new JoinClause("JOIN testuser_project ON testuser.id = testuser_project.testuser_fk");
            Assert.True(join.ValidJoinStatement);
            Assert.Equal(new[] { "TESTUSER_PROJECT", "TESTUSER_FK", "TESTUSER", "ID" },
                         new[] { join.NewTable, join.NewTableColumn, join.ExistingTable, join.ExistingTableColumn });
            Assert.False(new JoinClause("SELECT * FROM project").ValidJoinStatement);
            Assert.Equal(new[] { "A", "C" }, new JoinClauseList(new[] { "JOIN a ON b.y=a.x", "JOIN c ON c.f=d.e" }).ListOfJoinClauses.Select(j => j.NewTable));
            // A single JoinClause reports a bad clause through ValidJoinStatement, but the list
            // throws on a clause without ON.
            Assert.ThrowsAny<Exception>(() => new JoinClauseList(new[] { "JOIN a" }));
        }

        [Fact]
        public void AWhereClauseIsSplitAtAndWithoutRepeatedPieces()
        {
            // A null clause gives an empty list.
            Assert.Empty(new WhereClauseList(null, "project").ListOfClauses);
            Assert.Equal(new[] { new WhereClause("isactive=1", "project") }, new WhereClauseList("isactive=1", "project").ListOfClauses);
            WhereClauseList pieces = new WhereClauseList("brand='a' and isactive=1 AND brand='a' AND isactive=1", "project");
            // Splitting at AND in either case gives "brand='a' ", "isactive=1 ", "brand='a' " and
            // "isactive=1". The repeated "brand='a' " is dropped, while the two isactive pieces
            // stay because only one has a trailing space.
            Assert.Equal(new[] { "brand='a' ", "isactive=1 ", "isactive=1" }, pieces.ListOfClauses.Select(c => c.Clause));
            Assert.All(pieces.ListOfClauses, c => Assert.Equal("project", c.ParentTable));
        }
    }
}
