/*
 * Describes the game's SQLite tables as static lists and opens a connection to the database file.
 * Each list is built by MyDataBase.setTableElement from a string array whose first entry is the
 * table name and whose remaining entries are its column names. setTables fills every list once per
 * process and is guarded by set_table, so all instances share the same descriptions. The
 * constructor fills the lists and then opens the connection, so DBPath has to be set before a
 * CardDataBase is created for the new path to take effect.
 */
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Windows;

namespace Raldelio {
    /// <summary>
    /// Each instance owns its own open connection in the inherited conn field, while every table
    /// description is static and shared by all instances.
    /// </summary>
    public class CardDataBase : MyDataBase {
        // テーブル
        // 森
        public static ReadOnlyCollection<string> ForestTable;
        // 森(漢字)
        public static ReadOnlyCollection<string> JPNForestTable;
        // 系統樹
        public static ReadOnlyCollection<string> GroupTreeTable;
        // 系統樹（漢字）
        public static ReadOnlyCollection<string> JPNGroupTreeTable;
        // 家系樹
        public static ReadOnlyCollection<string> PedigreeTreeTable;
        // 家系樹（漢字）
        public static ReadOnlyCollection<string> JPNPedigreeTreeTable;
        // 相転樹
        public static ReadOnlyCollection<string> TransitionTreeTable;
        // 相転樹（漢字）
        public static ReadOnlyCollection<string> JPNTransitionTreeTable;
        // 座標
        public static ReadOnlyCollection<string> NodeTable;
        // 座標（漢字）
        public static ReadOnlyCollection<string> JPNNodeTable;

        // 関係テーブル
        // 森と森
        public static ReadOnlyCollection<string> ForestForestTable;
        // 森と系統樹
        public static ReadOnlyCollection<string> ForestGroupTreeTable;
        // 森と家系樹
        public static ReadOnlyCollection<string> ForestPedigreeTreeTable;
        // 森と相転樹
        public static ReadOnlyCollection<string> ForestTransitionTreeTable;
        // 系統樹と系統樹
        public static ReadOnlyCollection<string> GroupTreeTreeTable;
        // 系統樹と座標
        public static ReadOnlyCollection<string> GroupTreeNodeTable;
        // 家系樹と家系樹
        public static ReadOnlyCollection<string> PedigreeTreeTreeTable;
        // 家系樹と座標
        public static ReadOnlyCollection<string> PedigreeTreeNodeTable;
        // 相転樹と相転樹
        public static ReadOnlyCollection<string> TransitionTreeTreeTable;
        // 相転樹と座標
        public static ReadOnlyCollection<string> TransitionTreeNodeTable;
        // 座標と座標
        public static ReadOnlyCollection<string> NodeNodeGroupTable;
        /// <summary>
        /// Node-to-node links are split by tree kind into three tables with the same columns: a
        /// parent node, a child node and the tree the link belongs to.
        /// </summary>
        public static ReadOnlyCollection<string> NodeNodePedigreeTable;
        /// <summary>
        /// Same shape as the group and pedigree node links, but for transition trees.
        /// </summary>
        public static ReadOnlyCollection<string> NodeNodeTransitionTable;

        // Alpha,Betaの組み合わせテーブル
        public static ReadOnlyCollection<string> AlphaAlphaTable;
        /// <summary>
        /// Pairs an alpha tag and perspective with a beta tag and perspective, with the alpha side
        /// first.
        /// </summary>
        public static ReadOnlyCollection<string> AlphaBetaTable;
        /// <summary>
        /// Mirror of AlphaBetaTable with the beta pair first; the two are separate tables, so order
        /// matters when choosing which one to query.
        /// </summary>
        public static ReadOnlyCollection<string> BetaAlphaTable;
        /// <summary>
        /// Pairs two beta entries, told apart by the beta2 prefix on the second pair's columns.
        /// </summary>
        public static ReadOnlyCollection<string> BetaBetaTable;

        // 技
        public static ReadOnlyCollection<string> WazaTable;
        /// <summary>
        /// Tag rows link a technique id to a node id with a node_hook column, so one technique can
        /// carry several node tags.
        /// </summary>
        public static ReadOnlyCollection<string> WazaTagTable;
        /// <summary>
        /// The JPN variants hold display text, a separate sort string and an effect text keyed by
        /// the same id as the base table.
        /// </summary>
        public static ReadOnlyCollection<string> WazaTableJPN;

        // 能力
        public static ReadOnlyCollection<string> SkillTable;
        /// <summary>
        /// Same id, node_id and node_hook layout as the technique tag table.
        /// </summary>
        public static ReadOnlyCollection<string> SkillTagTable;
        /// <summary>
        /// Display, sort and effect columns, as in WazaTableJPN.
        /// </summary>
        public static ReadOnlyCollection<string> SkillTableJPN;

        // 道具
        public static ReadOnlyCollection<string> DoguTable;
        /// <summary>
        /// Display, sort and effect columns keyed by the tool id.
        /// </summary>
        public static ReadOnlyCollection<string> DoguTableJPN;
        /// <summary>
        /// Tool tags use the same id, node_id and node_hook layout as the other tag tables.
        /// </summary>
        public static ReadOnlyCollection<string> DoguTagTable;

        /// <summary>
        /// The Seiki tables follow the same base, JPN and tag pattern as tools, equipment and
        /// environment, with only id and name in the base table.
        /// </summary>
        public static ReadOnlyCollection<string> SeikiTable;
        public static ReadOnlyCollection<string> SeikiTableJPN;
        public static ReadOnlyCollection<string> SeikiTagTable;

        // 装備
        public static ReadOnlyCollection<string> SobiTable;
        /// <summary>
        /// Display, sort and effect columns for equipment, keyed by the base id.
        /// </summary>
        public static ReadOnlyCollection<string> SobiTableJPN;
        /// <summary>
        /// Equipment tags link an equipment id to nodes through node_id and node_hook.
        /// </summary>
        public static ReadOnlyCollection<string> SobiTagTable;

        // 環境
        public static ReadOnlyCollection<string> KankyoTable;
        /// <summary>
        /// Display, sort and effect columns for environments.
        /// </summary>
        public static ReadOnlyCollection<string> KankyoTableJPN;
        /// <summary>
        /// Environment tags use the same node_id and node_hook layout as the other tag tables.
        /// </summary>
        public static ReadOnlyCollection<string> KankyoTagTable;

        /// <summary>
        /// Static and read only by the constructor, so changing it affects only connections created
        /// afterwards; existing instances keep the file they opened.
        /// </summary>
        public static string DBPath {
            get {
                return database_path;
            }
            set {
                database_path = value;
            }
        }

        /// <summary>
        /// A relative file name by default, so the file that is opened depends on how the process
        /// resolves relative paths.
        /// </summary>
        private static string database_path = "raldelio.sqlite3";

        /// <summary>
        /// Records whether setTables has already run so that the static lists are built only once.
        /// </summary>
        private static bool set_table = false;

        /// <summary>
        /// Order matters here: the shared table descriptions are filled first, then the connection
        /// is created from the current database_path.
        /// </summary>
        public CardDataBase() {
            // For the second and later instances this call returns at once, because set_table is
            // already true.
            setTables();

            // データベースを開く
            conn = new SQLiteConnection("Data Source = " + database_path);
            // Any exception from Open propagates out of the constructor, so no instance exists
            // with an unopened connection.
            conn.Open();
        }

        /// <summary>
        /// Public and static, so callers can fill the table descriptions without opening a
        /// database.
        /// </summary>
        public static void setTables() {
            // Only the first call does any work; later calls leave the existing lists as they are.
            if(set_table == false) {
                // The flag is raised before any list is built, so if a setTableElement call throws
                // partway through, later calls will not retry and the remaining fields stay null.
                set_table = true;
                // 森のテーブルをセット
                ForestTable = MyDataBase.setTableElement(new string[] {
                    "forest",
                    "id",
                    "name",
                });

                // 森(漢字)のテーブルをセット
                JPNForestTable = MyDataBase.setTableElement(new string[] {
                    "jpn_forest",
                    "id",
                    "display_str",
                    "sort_str",
                });

                // 系統樹のテーブルをセット
                GroupTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_grouptype",
                    "id",
                    "name",
                    "type",
                });

                // 系統樹(漢字)のテーブルをセット
                JPNGroupTreeTable = MyDataBase.setTableElement(new string[] {
                    "jpn_tree_grouptype",
                    "id",
                    "display_str",
                    "sort_str",
                });

                // 家系樹のテーブルをセット
                PedigreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_pedigreetype",
                    "id",
                    "name",
                    "type",
                });

                // 家系樹(漢字)のテーブルをセット
                JPNPedigreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "jpn_tree_pedigreetype",
                    "id",
                    "display_str",
                    "sort_str",
                });

                // 相転樹のテーブルをセット
                TransitionTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_transitiontype",
                    "id",
                    "name",
                    "type",
                });

                // 相転樹(漢字)のテーブルをセット
                JPNTransitionTreeTable = MyDataBase.setTableElement(new string[] {
                    "jpn_tree_transitiontype",
                    "id",
                    "display_str",
                    "sort_str",
                });

                // 座標のテーブルをセット
                NodeTable = MyDataBase.setTableElement(new string[] {
                    "node",
                    "id",
                    "name",
                });

                // 座標(漢字)のテーブルをセット
                JPNNodeTable = MyDataBase.setTableElement(new string[] {
                    "jpn_node",
                    "id",
                    "display_str",
                    "sort_str",
                });

                // 森と森のテーブルをセット
                ForestForestTable = MyDataBase.setTableElement(new string[] {
                    "forest_forest",
                    "super_forest_id",
                    "sub_forest_id",
                });

                // 森と系統樹のテーブルをセット
                ForestGroupTreeTable = MyDataBase.setTableElement(new string[] {
                    "forest_tree_grouptype",
                    "forest_id",
                    "tree_id",
                });

                // 森と家系樹のテーブルをセット
                ForestPedigreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "forest_tree_pedigreetype",
                    "forest_id",
                    "tree_id",
                });

                // 森と相転樹のテーブルをセット
                ForestTransitionTreeTable = MyDataBase.setTableElement(new string[] {
                    "forest_tree_transitiontype",
                    "forest_id",
                    "tree_id",
                });

                // 系統樹と系統樹のテーブルをセット
                GroupTreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_tree_grouptype",
                    "super_tree_id",
                    "sub_tree_id",
                    "forest_id",
                });

                // 系統樹と座標のテーブルをセット
                GroupTreeNodeTable = MyDataBase.setTableElement(new string[] {
                    "tree_node_grouptype",
                    "tree_id",
                    "node_id",
                });

                // 家系樹と家系樹のテーブルをセット
                PedigreeTreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_tree_pedigreetype",
                    "super_tree_id",
                    "sub_tree_id",
                    "forest_id",
                });

                // 家系樹と座標のテーブルをセット
                PedigreeTreeNodeTable = MyDataBase.setTableElement(new string[] {
                    "tree_node_pedigreetype",
                    "tree_id",
                    "node_id",
                });

                // 相転樹と相転樹のテーブルをセット
                TransitionTreeTreeTable = MyDataBase.setTableElement(new string[] {
                    "tree_tree_transitiontype",
                    "super_tree_id",
                    "sub_tree_id",
                    "forest_id",
                });

                // 相転樹と座標のテーブルをセット
                TransitionTreeNodeTable = MyDataBase.setTableElement(new string[] {
                    "tree_node_transitiontype",
                    "tree_id",
                    "node_id",
                });

                // 座標と座標のテーブルをセット
                NodeNodeGroupTable = MyDataBase.setTableElement(new string[] {
                    "node_node_grouptype",
                    "super_node_id",
                    "sub_node_id",
                    "tree_id",
                });
                // Pedigree counterpart of node_node_grouptype, with the same three columns.
                NodeNodePedigreeTable = MyDataBase.setTableElement(new string[] {
                    "node_node_pedigreetype",
                    "super_node_id",
                    "sub_node_id",
                    "tree_id",
                });
                // Transition counterpart of the two node-node tables above.
                NodeNodeTransitionTable = MyDataBase.setTableElement(new string[] {
                    "node_node_transitiontype",
                    "super_node_id",
                    "sub_node_id",
                    "tree_id",
                });


                // Alpha,Betaの組み合わせテーブルをセット
                AlphaAlphaTable = MyDataBase.setTableElement(new string[] {
                    "alpha_alpha",
                    "alpha_tag_id",
                    "alpha_perspective_id",
                    "alpha2_tag_id",
                    "alpha2_perspective_id",
                });

                // Each side of a combination is identified by two columns, a tag id and a
                // perspective id, giving four key columns.
                AlphaBetaTable = MyDataBase.setTableElement(new string[] {
                    "alpha_beta",
                    "alpha_tag_id",
                    "alpha_perspective_id",
                    "beta_tag_id",
                    "beta_perspective_id",
                });

                // Same four columns as alpha_beta, but in beta-then-alpha order.
                BetaAlphaTable = MyDataBase.setTableElement(new string[] {
                    "beta_alpha",
                    "beta_tag_id",
                    "beta_perspective_id",
                    "alpha_tag_id",
                    "alpha_perspective_id",
                });

                // Second beta pair uses the beta2 prefix, just as alpha_alpha uses alpha2.
                BetaBetaTable = MyDataBase.setTableElement(new string[] {
                    "beta_beta",
                    "beta_tag_id",
                    "beta_perspective_id",
                    "beta2_tag_id",
                    "beta2_perspective_id",
                });


                // 技のテーブルをセット
                WazaTable = MyDataBase.setTableElement(new string[] {
                    "type_waza",
                    "id",
                    "name",
                    "type",
                    "cost",
                    "base_power",
                    "power",
                });

                // Tag table for techniques; rows share id with type_waza and point at nodes
                // through node_id and node_hook.
                WazaTagTable = MyDataBase.setTableElement(new string[] {
                    "type_waza_node",
                    "id",
                    "node_id",
                    "node_hook",
                });

                // 技(漢字)のテーブルをセット
                WazaTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_waza",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });


                // 能力のテーブルをセット
                SkillTagTable = MyDataBase.setTableElement(new string[] {
                    "type_skill_node",
                    "id",
                    "node_id",
                    "node_hook",
                });

                // Unlike type_waza, the skill table has only id, name and cost, with no type or
                // power columns.
                SkillTable = MyDataBase.setTableElement(new string[] {
                    "type_skill",
                    "id",
                    "name",
                    "cost",
                });

                // 能力(漢字)のテーブルをセット
                SkillTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_skill",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });

                //道具

                // 道具のテーブルをセット
                DoguTable = MyDataBase.setTableElement(new string[] {
                    "type_dogu",
                    "id",
                    "name",
                });

                // 道具(漢字)のテーブルをセット
                DoguTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_dogu",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });

                // 道具のタグテーブルをセット
                DoguTagTable = MyDataBase.setTableElement(new string[] {
                    "type_dogu_node",
                    "id",
                    "node_id",
                    "node_hook",
                });

                // Base Seiki table with only id and name, like tools.
                SeikiTable = MyDataBase.setTableElement(new string[] {
                    "type_seiki",
                    "id",
                    "name",
                });

                // Display, sort and effect columns for Seiki, keyed by the base id.
                SeikiTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_seiki",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });

                // Seiki tags use the same id, node_id and node_hook layout as the other tag
                // tables.
                SeikiTagTable = MyDataBase.setTableElement(new string[] {
                    "type_seiki_node",
                    "id",
                    "node_id",
                    "node_hook",
                });

                // 装備
                // 装備のテーブルをセット
                SobiTable = MyDataBase.setTableElement(new string[] {
                    "type_sobi",
                    "id",
                    "name",
                });

                // 装備(漢字)のテーブルをセット
                SobiTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_sobi",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });

                // 装備のタグテーブルをセット
                SobiTagTable = MyDataBase.setTableElement(new string[] {
                    "type_sobi_node",
                    "id",
                    "node_id",
                    "node_hook",
                });

                // 環境
                // 環境のテーブルをセット
                KankyoTable = MyDataBase.setTableElement(new string[] {
                    "type_kankyo",
                    "id",
                    "name",
                });

                // 環境(漢字)のテーブルをセット
                KankyoTableJPN = MyDataBase.setTableElement(new string[] {
                    "jpn_type_kankyo",
                    "id",
                    "display_str",
                    "sort_str",
                    "effect",
                });

                // 環境のタグテーブルをセット
                KankyoTagTable = MyDataBase.setTableElement(new string[] {
                    "type_kankyo_node",
                    "id",
                    "node_id",
                    "node_hook",
                });
            }
        }
    }
}
