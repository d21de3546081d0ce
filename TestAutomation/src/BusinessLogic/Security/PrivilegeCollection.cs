/*
 * Holds privilege records, either every row of the privilege table when no user is given or only
 * those linked to the user through testuser_privilege. HasPrivilege matches names
 * case-insensitively against the loaded list. Add and Remove first change the link table and then
 * the in-memory list, so both show the same grants.
 */
using System.Collections.Generic;
using System.Data;
using TestAutomation.BusinessLogic.Security;
using TestAutomation.AccessLayers;

namespace TestAutomation.BusinessLogic.Security
{
   public class PrivilegeCollection : DatabaseMemberCollection
   {
      /// <summary>
      /// A null user makes the collection list every privilege and turns Add and Remove into
      /// no-ops.
      /// </summary>
      private Security _user;

      public PrivilegeCollection( Security member )
      {
         _user = member;
         // Loading runs inside the constructor, so _user must be assigned before this call.
         LoadAllActiveRecords( "PRIVILEGE" );
      }

      public bool HasPrivilege( string privilegeName ) 
      {
         foreach( Privilege member in ListOfMembers )
         {
            // For example, "admin" matches a privilege named "Admin"; a null privilegeName throws
            // on ToUpper.
            if( member.Name.ToUpper() == privilegeName.ToUpper() )
               return true;
         }
         return false;
      }

      public override void LoadAllActiveRecords(string tableName)
      {
         DataTable rows;

         if( _user == null )
            rows = _databaseAccessLayer.GetQueryResultsAsDataTable( "SELECT privilege.* FROM privilege" );

         else
            rows = _databaseAccessLayer.GetQueryResultsAsDataTable( "SELECT privilege.* FROM privilege " +
                                                                    "JOIN testuser_privilege ON (testuser_privilege.testuser_fk='" + _user.ID
                                                                    + "' AND testuser_privilege.privilege_fk=privilege.id)" );
         IDatabaseMember member;

         foreach( DataRow row in rows.Rows )
         {
            // Each row is built into a member by the factory, chosen by the table name passed in,
            // not by which query ran.
            member = DatabaseMemberCreatorFactory.GetMemberFromRow( row, tableName, null );
            ListOfMembers.Add( member );
         }
      }

      /// <summary>
      /// Removes the given privilege from the current user
      /// </summary>
      public void Remove( Privilege p )
      {
         // A user whose first and last names are both ADMIN, in any case, keeps every privilege;
         // removal is skipped for it.
         if( _user == null || ( _user.FirstName.ToUpper() == "ADMIN" && _user.LastName.ToUpper() == "ADMIN" ) )
            return;

         _databaseAccessLayer.ExecuteModificationQuery(  "DELETE FROM testuser_privilege WHERE testuser_fk='" + _user.ID + "' AND privilege_fk='" + p.ID +
                                                         "'" );
         ListOfMembers.Remove( p );
      }

      /// <summary>
      /// Adds the given privilege to the current user.
      /// </summary>
      public void Add( Privilege p )
      {
         if( _user == null )
            return;

         // Deleting any existing link first leaves exactly one link row, so granting a privilege
         // the user already has does not add a second.
         _databaseAccessLayer.ExecuteModificationQuery( "DELETE FROM testuser_privilege WHERE testuser_fk='" + _user.ID + "' AND privilege_fk='" + p.ID +
                                                        "'" );

         _databaseAccessLayer.ExecuteModificationQuery( "INSERT INTO testuser_privilege(testuser_fk, privilege_fk) VALUES ('" + _user.ID + "', '" + p.ID +
                                                        "')");

         // Removing before adding keeps the list from holding p twice when it was already granted.
         ListOfMembers.Remove( p );
         ListOfMembers.Add( p );
      }


   }
}
