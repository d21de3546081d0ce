/*
 * Loads application settings from the first row of the settings table on construction and writes
 * them back with Save. The debug flag is kept as the text "1" or "0" behind a bool property.
 * Exchange use is parsed from the row's text. String values have their single quotes doubled
 * before being placed in the update statement.
 */
using System.Data;
using System;
using System.Collections;
using TestAutomation.AccessLayers;
using System.Data.Sql;

namespace TestAutomation.BusinessLogic
{
   public class Settings
   {
      private DatabaseAccessLayer _databaseAccessLayer;

      //settings
      private string _debugValue;
      private string _emailServer;
      private bool _usesExchange;
      private string _emailLogin;
      private string _emailPassword;
   

      /// <summary>
      /// Constructing Settings queries the database at once.
      /// </summary>
      public Settings()
      {
         _databaseAccessLayer = new DatabaseAccessLayer();
         load();
      }

      public bool UsesDebug
      {
         get 
         {
            return     _debugValue == "1"; 
         }
         set 
         {
            if( value == true )
               _debugValue = "1";
            else
               _debugValue = "0";
         }
      }

      public string EmailServer
      {
         get { return _emailServer;}
         set { _emailServer = value; }
      }

      public string EmailLogin
      {
         get { return _emailLogin; }
         set { _emailLogin = value; }
      }

      public string EmailPassword
      {
         get { return _emailPassword; }
         set { _emailPassword = value; }
      }

   
      public bool UsesExchange
      {
         get { return _usesExchange; }
         set { _usesExchange = value; }
      }
   

      private void load()
      {
         DataTable dataTable = _databaseAccessLayer.GetQueryResultsAsDataTable( "SELECT top 1 * FROM settings" );

         // TOP 1 allows at most one pass; with no rows, every field keeps its default (null
         // strings, false).
         foreach( DataRow row in dataTable.Rows )
         {
            _debugValue          = row["debug"].ToString();
            _emailServer         = row["emailserver"].ToString();
            // bool.Parse accepts only "True" or "False" in any case, so a value such as "1" or an
            // empty string throws FormatException.
            _usesExchange        = bool.Parse( row["usesexchange"].ToString() );
            _emailLogin          = row[ "emaillogin"].ToString();
            _emailPassword       = row["emailpassword"].ToString();
         }
      }

      public void Save()
      {
         // Debug is sent as a parameter, with null replaced by an empty string; the other values
         // are inlined as text.
         int useExchange      = 0;
         if( UsesExchange == true )
            useExchange       = 1;

         // The update has no WHERE clause, so it overwrites every settings row. Exchange is
         // written as 0 or 1.
         _databaseAccessLayer.ExecuteModificationQuery( "UPDATE settings SET debug=@debug, emailserver='" + escape( _emailServer ) + "', emaillogin='" + escape( _emailLogin ) 
                                                        + "', emailpassword='" + escape( _emailPassword ) + "', usesexchange='"+ useExchange + "'",
                                                        new ArrayList { "@debug", _debugValue ?? string.Empty } );
      }

      /// <summary>
      /// For example, O'Brien becomes O''Brien and stays inside the SQL string literal; null stays
      /// null, and concatenated it leaves the literal empty.
      /// </summary>
      private static string escape( string value )
      {
         return value == null ? null : value.Replace( "'", "''" );
      }

   }
}
