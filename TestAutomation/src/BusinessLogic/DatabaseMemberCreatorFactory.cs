/*
 * Turns one row of a query result into the matching business object, with the branch chosen by the
 * table name compared without regard to case; GetListFromTable applies the same conversion to
 * every row of a table. Each branch reads the row's columns by name and parses numbers, booleans
 * and dates from their string forms. Most text columns go through GetCorrectedDatabaseData before
 * assignment. Rows that refer to a parent get a fresh parent object with only its ID set from the
 * row. A table name with no branch throws, and a missing column or an unparsable value throws from
 * the lookup or the parse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TestAutomation.BusinessLogic.Projects;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.Utilities;

namespace TestAutomation.BusinessLogic
{
    /// <summary>
    /// Factory used to create database members that users of this application work with.
    /// </summary>
    public class DatabaseMemberCreatorFactory
    {
        /// <summary>
        /// Creates the database member matching the given table from a data row.
        /// </summary>
        public static IDatabaseMember GetMemberFromRow(DataRow row, string tableName, Security.Security securityObject)
        {
            // Every branch compares against upper-case literals, so "Project" and "project" both
            // match; a null table name throws here.
            tableName = tableName.ToUpper();

            if (tableName == "PROJECT")
            {
                Project newProject = new Project(securityObject);
                newProject.ID = Int32.Parse(row["id"].ToString());
               newProject.IsActive = Boolean.Parse(row["isActive"].ToString());
                newProject.Name = newProject.GetCorrectedDatabaseData(row["Name"].ToString());
                return newProject;
            }
            else if (tableName == "REQUIREMENT")
            {
                // The parent project is built new for each row and only its ID is taken from
                // project_fk.
                Project parentProject = new Project(securityObject);
                parentProject.ID = int.Parse(row["project_fk"].ToString());
                Requirement newReq = new Requirement(parentProject);
                newReq.ID = int.Parse(row["id"].ToString());
                newReq.IsActive = Boolean.Parse(row["isActive"].ToString());
                newReq.Name = newReq.GetCorrectedDatabaseData(row["Name"].ToString());
                newReq.Description = newReq.GetCorrectedDatabaseData(row["description"].ToString());
                newReq.SortOrder = int.Parse(row["SortOrder"].ToString());
                return newReq;
            }
            else if (tableName == "DEFECT_REQUIREMENT")
            {
                // For DEFECT_REQUIREMENT rows the requirement's ID comes from requirement_fk
                // rather than id, and IsActive and SortOrder are not read.
                Project parentProject = new Project(securityObject);
                parentProject.ID = int.Parse(row["project_fk"].ToString());
                Requirement newReq = new Requirement(parentProject);
                newReq.ID = int.Parse(row["requirement_fk"].ToString());
                newReq.Name = newReq.GetCorrectedDatabaseData(row["Name"].ToString());
                newReq.Description = newReq.GetCorrectedDatabaseData(row["description"].ToString());
                return newReq;
            }
            else if (tableName == "DEFECT")
            {
                Project parentProject = new Project(securityObject);
                parentProject.ID = int.Parse(row["project_fk"].ToString());
                // A defect takes the security object as well as its parent project.
                Defect newDefect = new Defect(parentProject, securityObject);
                newDefect.ID = Int32.Parse(row["id"].ToString());
                newDefect.IsActive = Boolean.Parse(row["isActive"].ToString());
                newDefect.Name = newDefect.GetCorrectedDatabaseData(row["Name"].ToString());
                newDefect.Description = newDefect.GetCorrectedDatabaseData(row["description"].ToString());
                newDefect.CreateDate = DateTime.Parse(row["createdate"].ToString());
                // Priority, severity and status are stored as foreign keys, so each becomes a
                // SystemValue built from that ID alone.
                newDefect.Priority =
                    new SystemValue(Int32.Parse(row["priority_sv_fk"].ToString()));
                newDefect.Severity =
                    new SystemValue(Int32.Parse(row["severity_sv_fk"].ToString()));
                newDefect.Status =
                    new SystemValue(Int32.Parse(row["status_sv_fk"].ToString()));
                return newDefect;
            }
            else if (tableName == "DEFECTNOTE")
            {
                // A note hangs off a defect whose ID comes from defect_fk, and that defect carries
                // a project built from project_fk; the note's own id column is not read.
                Project parentProject = new Project(securityObject);
                parentProject.ID = int.Parse(row["project_fk"].ToString());
                Defect newDefect = new Defect(parentProject, securityObject);
                newDefect.ID = int.Parse(row["defect_fk"].ToString());
                DefectNote newNote = new DefectNote(newDefect);
                newNote.Description = newNote.GetCorrectedDatabaseData(row["description"].ToString());
                newNote.NoteDate = DateTime.Parse(row["notedate"].ToString());
                return newNote;
            }
            else if (tableName == "TESTCASE")
            {
                Project parentProject = new Project(securityObject);
                parentProject.ID = int.Parse(row["project_fk"].ToString());
                // The project is assigned through a property after construction rather than passed
                // to the constructor.
                TestCase newTestCase = new TestCase();
                newTestCase.ID = Int32.Parse(row["id"].ToString());
                newTestCase.IsActive = Boolean.Parse(row["isActive"].ToString());
                newTestCase.Name = newTestCase.GetCorrectedDatabaseData(row["Name"].ToString());
                newTestCase.Project = parentProject;
                // TestType must exist before its TypeID can be set from testtype_fk, so these two
                // lines keep this order.
                newTestCase.TestType = new TestCaseType(newTestCase);
                newTestCase.TestType.TypeID = int.Parse(row["testtype_fk"].ToString());
                return newTestCase;
            }
            else if (tableName == "TESTCASESTEP")
            {
                // Only testcase_fk is read for the parent, so the step's test case has no project.
                TestCase parentCase = new TestCase();
                parentCase.ID = int.Parse(row["testcase_fk"].ToString());
                TestCaseStep newStep = new TestCaseStep(parentCase);
                newStep.ID = Int32.Parse(row["id"].ToString());
                newStep.StepDescription = newStep.GetCorrectedDatabaseData(row["stepdescription"].ToString());
                newStep.IsActive = Boolean.Parse(row["isActive"].ToString());
                // Test is set to the same parent case already passed to the constructor.
                newStep.Test = parentCase;
                newStep.Name = newStep.GetCorrectedDatabaseData(row["Name"].ToString());
                return newStep;
            }
            else if (tableName == "TESTCASERUN")
            {
                TestCase parentCase = new TestCase();
                parentCase.ID = int.Parse(row["testcase_fk"].ToString());
                TestCaseRun newRun = new TestCaseRun(parentCase, false);
                newRun.ID = Int32.Parse(row["id"].ToString());
                newRun.Description = newRun.GetCorrectedDatabaseData(row["description"].ToString());
                // DateTime.Parse receives ToString of the column, so a database null in
                // runstartdate or runenddate becomes an empty string and throws FormatException.
                newRun.RunStartDate = DateTime.Parse(row["runstartdate"].ToString());
                newRun.RunEndDate = DateTime.Parse(row["runenddate"].ToString());
                return newRun;
            }
            else if (tableName == "PRIVILEGE")
            {
                // A privilege is built with no parent and no security object.
                Privilege newPrivilege = new Privilege();
                newPrivilege.ID = Int32.Parse(row["id"].ToString());
                newPrivilege.IsActive = Boolean.Parse(row["isActive"].ToString());
              newPrivilege.Name = newPrivilege.GetCorrectedDatabaseData(row["Name"].ToString());
                return newPrivilege;
            }
            else if (tableName == "TESTUSER")
            {
                // The stored password is handed to the security object as stored; it decrypts it.
                //Build a security object with the values of the test user
                Security.Security securityObj = new Security.Security();
                // A new Security object is built from the row and returned; the securityObject
                // parameter is not used in this branch.
                securityObj.ID = Int32.Parse(row["id"].ToString());
                securityObj.IsActive = Boolean.Parse(row["isActive"].ToString());
                securityObj.EmailAddress = row["emailaddress"].ToString();
                // The email address is not passed through GetCorrectedDatabaseData, and the value
                // just stored on the object is read back for the last argument.
                securityObj.SetNonLoggedInUserAttributes(securityObj.GetCorrectedDatabaseData(row["FirstName"].ToString()), securityObj.GetCorrectedDatabaseData(row["LastName"].ToString()),
                                                         securityObj.GetCorrectedDatabaseData(row["username"].ToString()), row["password"].ToString(), securityObj.EmailAddress);
                return securityObj;
            }
            else if (tableName == "SYSTEMVALUE")
            {
                // Unlike the other branches, the name is assigned without
                // GetCorrectedDatabaseData.
                SystemValue sv = new SystemValue
                {
                    Name = row["Name"].ToString(),
                    ID = int.Parse(row["ID"].ToString()),
                    IsActive = bool.Parse(row["isactive"].ToString())
                };
                return sv;
            }

            // Reached for any name without a branch, such as "DEFECTS".
            throw new Exception("Invalid table in DatabaseMemberCreatorFactory");
        }

        /// <summary>
        /// Create a list of members that are the table objects from the passed in data table.
        /// </summary>
        public static List<IDatabaseMember> GetListFromTable(DataTable table, string tableName)
        {
            // GetMemberFromRow upper-cases the name again, so this only saves repeating the work
            // per row.
            tableName = tableName.ToUpper();
            var toReturn = new List<IDatabaseMember>();
            foreach (DataRow row in table.Rows)
            {
                // Null is passed as the security object, so every project or defect built from
                // these rows carries no security object.
                toReturn.Add(DatabaseMemberCreatorFactory.GetMemberFromRow(row, tableName, null));
            }

            // An empty table gives an empty list; rows keep their table order, and the first row
            // that fails to convert throws before anything is returned.
            return toReturn;
        }
    }
}
