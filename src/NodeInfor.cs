/*
 * Holds the connection context that a tree node carries in its Tag: server, node kind, database
 * type and name, driver type and connection string. A child node gets a copy from the copy
 * constructor and then changes only the fields that differ, such as NodeType or the connection
 * string. Because of this, editing a child never alters its parent's object. toNodeInfor is a
 * plain cast from the Tag.
 */
using System;

namespace BuildSQL
{
    /// <summary>
    /// Per-node data kept in TreeNode.Tag. NodeType is "server" (a root node of Main), "db", "table"
    /// or "column".
    /// </summary>
    class NodeInfor
    {
        private string _Server;
        private string _NodeType;
        private string _DatabaseType;
        private string _DataBaseName;
        private string _ConnectionString;
        private string _driverType;

        /// <summary>
        /// Every field starts as an empty string rather than null, so freshly built objects can be
        /// compared or concatenated without null checks.
        /// </summary>
        public NodeInfor()
        {
            this._Server = "";
            this._NodeType = "";
            this._DatabaseType = "";
            this._DataBaseName = "";
            this._ConnectionString = "";
            this._driverType = "";
        }
        /// <summary>
        /// 复制一个NodeInfor
        /// </summary>
        /// <param name="nodeInfor"></param>
        public NodeInfor(NodeInfor nodeInfor)
        {
            // Copies all six fields through the properties. Strings are immutable, so later
            // changes to the copy and the source cannot affect each other. A null argument throws
            // NullReferenceException here.
            this._Server = nodeInfor.Server;
            this._NodeType = nodeInfor.NodeType;
            this._DatabaseType = nodeInfor.DatabaseType;
            this._DataBaseName = nodeInfor.DataBaseName;
            this._driverType = nodeInfor.DriverType;
            this._ConnectionString = nodeInfor.ConnectionString;
        }

        public static NodeInfor toNodeInfor(Object tag)
        {
            // A null Tag returns null. A Tag of any other type throws InvalidCastException.
            return (NodeInfor)tag;
        }

        public string Server
        {
            get
            {
                return this._Server;
            }
            set
            {
                this._Server = value;
            }
        }

        /// <summary>
        /// SqlServer builds three-part names such as Sales.dbo.sysobjects from this value. It is
        /// set on db nodes and copied down to their table and column nodes.
        /// </summary>
        public string DataBaseName
        {
            get
            {
                return this._DataBaseName;
            }
            set
            {
                this._DataBaseName = value;
            }
        }

        public string NodeType
        {
            get
            {
                return this._NodeType;
            }
            set
            {
                this._NodeType = value;
            }
        }

        public string DatabaseType
        {
            get
            {
                return this._DatabaseType;
            }
            set
            {
                this._DatabaseType = value;
            }
        }

        /// <summary>
        /// For a db node, SqlServer.setAllDatabase stores a string whose catalog has been switched
        /// to that database. Table and column nodes inherit it unchanged.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return this._ConnectionString;
            }
            set
            {
                this._ConnectionString = value;
            }
        }

        public string DriverType
        {
            get
            {
                return this._driverType;
            }
            set
            {
                this._driverType = value;
            }
        }
    }
}
