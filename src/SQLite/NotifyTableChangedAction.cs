/*
 * Names the three kinds of table change: insert, update and delete.
 */
using System.Linq.Expressions;

namespace SQLite {
    public enum NotifyTableChangedAction
    {
        Insert, Update, Delete
    }

}
