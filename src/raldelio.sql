-- Raldelio card database: schema and a few sample rows.
-- One table for each table that CardDataBase.setTables lists, with exactly its columns.
-- Ids and numbers are INTEGER NOT NULL, so ids bound as text ('1') and ids written as
-- bare numbers (1) both match; display_str/sort_str/effect/name are TEXT.
-- sort_str is the kana reading (hiragana) that the lists sort by.
-- Make the database file with Debian's sqlite3:
--   rm -f src/raldelio.sqlite3 && sqlite3 src/raldelio.sqlite3 < src/raldelio.sql

-- forests, trees, nodes (jpn_* hold the display name and the reading)
CREATE TABLE forest (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_forest (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT);
-- type: 1 group, 2 pedigree, 3 transition (the program does not read it)
CREATE TABLE tree_grouptype (id INTEGER NOT NULL, name TEXT, type INTEGER NOT NULL);
CREATE TABLE jpn_tree_grouptype (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT);
CREATE TABLE tree_pedigreetype (id INTEGER NOT NULL, name TEXT, type INTEGER NOT NULL);
CREATE TABLE jpn_tree_pedigreetype (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT);
CREATE TABLE tree_transitiontype (id INTEGER NOT NULL, name TEXT, type INTEGER NOT NULL);
CREATE TABLE jpn_tree_transitiontype (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT);
CREATE TABLE node (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_node (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT);

-- links: forest in forest, tree in forest, child tree of a tree (in a forest),
-- node in tree, child node of a node (within a tree)
CREATE TABLE forest_forest (super_forest_id INTEGER NOT NULL, sub_forest_id INTEGER NOT NULL);
CREATE TABLE forest_tree_grouptype (forest_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);
CREATE TABLE forest_tree_pedigreetype (forest_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);
CREATE TABLE forest_tree_transitiontype (forest_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);
CREATE TABLE tree_tree_grouptype (super_tree_id INTEGER NOT NULL, sub_tree_id INTEGER NOT NULL, forest_id INTEGER NOT NULL);
CREATE TABLE tree_node_grouptype (tree_id INTEGER NOT NULL, node_id INTEGER NOT NULL);
CREATE TABLE tree_tree_pedigreetype (super_tree_id INTEGER NOT NULL, sub_tree_id INTEGER NOT NULL, forest_id INTEGER NOT NULL);
CREATE TABLE tree_node_pedigreetype (tree_id INTEGER NOT NULL, node_id INTEGER NOT NULL);
CREATE TABLE tree_tree_transitiontype (super_tree_id INTEGER NOT NULL, sub_tree_id INTEGER NOT NULL, forest_id INTEGER NOT NULL);
CREATE TABLE tree_node_transitiontype (tree_id INTEGER NOT NULL, node_id INTEGER NOT NULL);
CREATE TABLE node_node_grouptype (super_node_id INTEGER NOT NULL, sub_node_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);
CREATE TABLE node_node_pedigreetype (super_node_id INTEGER NOT NULL, sub_node_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);
CREATE TABLE node_node_transitiontype (super_node_id INTEGER NOT NULL, sub_node_id INTEGER NOT NULL, tree_id INTEGER NOT NULL);

-- A/B links between nodes: tag id = node id, perspective id = the group tree the node is seen in
CREATE TABLE alpha_alpha (alpha_tag_id INTEGER NOT NULL, alpha_perspective_id INTEGER NOT NULL, alpha2_tag_id INTEGER NOT NULL, alpha2_perspective_id INTEGER NOT NULL);
CREATE TABLE alpha_beta (alpha_tag_id INTEGER NOT NULL, alpha_perspective_id INTEGER NOT NULL, beta_tag_id INTEGER NOT NULL, beta_perspective_id INTEGER NOT NULL);
CREATE TABLE beta_alpha (beta_tag_id INTEGER NOT NULL, beta_perspective_id INTEGER NOT NULL, alpha_tag_id INTEGER NOT NULL, alpha_perspective_id INTEGER NOT NULL);
CREATE TABLE beta_beta (beta_tag_id INTEGER NOT NULL, beta_perspective_id INTEGER NOT NULL, beta2_tag_id INTEGER NOT NULL, beta2_perspective_id INTEGER NOT NULL);

-- type-card elements; *_node tags an element with nodes (node_hook 1 = hooked tag "?", 0 = plain)
-- type_waza.type: 0 変, 1 能, 2 受
CREATE TABLE type_waza (id INTEGER NOT NULL, name TEXT, type INTEGER NOT NULL, cost INTEGER NOT NULL, base_power INTEGER NOT NULL, power INTEGER NOT NULL);
CREATE TABLE type_waza_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);
CREATE TABLE jpn_type_waza (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
-- a skill is a node's skill when its type_skill_node row has node_hook 0
CREATE TABLE type_skill_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);
CREATE TABLE type_skill (id INTEGER NOT NULL, name TEXT, cost INTEGER NOT NULL);
CREATE TABLE jpn_type_skill (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
CREATE TABLE type_dogu (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_type_dogu (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
CREATE TABLE type_dogu_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);
CREATE TABLE type_seiki (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_type_seiki (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
CREATE TABLE type_seiki_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);
CREATE TABLE type_sobi (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_type_sobi (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
CREATE TABLE type_sobi_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);
CREATE TABLE type_kankyo (id INTEGER NOT NULL, name TEXT);
CREATE TABLE jpn_type_kankyo (id INTEGER NOT NULL, display_str TEXT, sort_str TEXT, effect TEXT);
CREATE TABLE type_kankyo_node (id INTEGER NOT NULL, node_id INTEGER NOT NULL, node_hook INTEGER NOT NULL);

-- Sample data. Id 0 is left unused: the pages use it for "未選択".
-- Forest 1 ラルデリオ holds sub forest 2 竜の谷.
INSERT INTO forest VALUES (1, 'raldelio'), (2, 'dragon_valley');
INSERT INTO jpn_forest VALUES (1, 'ラルデリオ', 'らるでりお'), (2, '竜の谷', 'りゅうのたに');
INSERT INTO forest_forest VALUES (1, 2);

-- Group tree 1 国 (in forest 1) with child tree 2 王国騎士団; pedigree tree 11 王家 (forest 1);
-- transition tree 21 竜の成長 (forest 2).
INSERT INTO tree_grouptype VALUES (1, 'country', 1), (2, 'royal_knights', 1);
INSERT INTO jpn_tree_grouptype VALUES (1, '国', 'くに'), (2, '王国騎士団', 'おうこくきしだん');
INSERT INTO tree_pedigreetype VALUES (11, 'royal_family', 2);
INSERT INTO jpn_tree_pedigreetype VALUES (11, '王家', 'おうけ');
INSERT INTO tree_transitiontype VALUES (21, 'dragon_growth', 3);
INSERT INTO jpn_tree_transitiontype VALUES (21, '竜の成長', 'りゅうのせいちょう');
INSERT INTO forest_tree_grouptype VALUES (1, 1);
INSERT INTO forest_tree_pedigreetype VALUES (1, 11);
INSERT INTO forest_tree_transitiontype VALUES (2, 21);
INSERT INTO tree_tree_grouptype VALUES (1, 2, 1);

INSERT INTO node VALUES
  (101, 'kingdom_of_raldelio'), (102, 'royal_capital'), (103, 'knights'),
  (104, 'royal_guard'),
  (111, 'first_king'), (112, 'second_king'), (113, 'princess_eris'),
  (121, 'dragon_egg'), (122, 'young_dragon'), (123, 'grown_dragon');
INSERT INTO jpn_node VALUES
  (101, 'ラルデリオ王国', 'らるでりおおうこく'), (102, '王都', 'おうと'), (103, '騎士団', 'きしだん'),
  (104, '近衛隊', 'このえたい'),
  (111, '初代国王', 'しょだいこくおう'), (112, '二代国王', 'にだいこくおう'), (113, '王女エリス', 'おうじょえりす'),
  (121, '竜の卵', 'りゅうのたまご'), (122, '幼竜', 'ようりゅう'), (123, '成竜', 'せいりゅう');

-- group: 101 ⊃ 102, 101 ⊃ 103 in tree 1; 103 ⊃ 104 in tree 2
INSERT INTO tree_node_grouptype VALUES (1, 101), (1, 102), (1, 103), (2, 103), (2, 104);
INSERT INTO node_node_grouptype VALUES (101, 102, 1), (101, 103, 1), (103, 104, 2);
-- pedigree: 111 > 112 > 113 in tree 11
INSERT INTO tree_node_pedigreetype VALUES (11, 111), (11, 112), (11, 113);
INSERT INTO node_node_pedigreetype VALUES (111, 112, 11), (112, 113, 11);
-- transition: 121 → 122 → 123 in tree 21
INSERT INTO tree_node_transitiontype VALUES (21, 121), (21, 122), (21, 123);
INSERT INTO node_node_transitiontype VALUES (121, 122, 21), (122, 123, 21);

-- 王都 (node 102 in tree 1) is modified by 近衛隊 (node 104 in tree 2)
INSERT INTO alpha_beta VALUES (102, 1, 104, 2);

-- skills: 1 is the skill of 騎士団 and 近衛隊, 2 of 初代国王 (hooked on ラルデリオ王国)
INSERT INTO type_skill VALUES (1, 'swordsmanship', 1), (2, 'royal_blood', 2);
INSERT INTO jpn_type_skill VALUES
  (1, '剣の心得', 'けんのこころえ', '攻撃力が1上がる。'),
  (2, '王家の血', 'おうけのち', '味方全員の防御力が1上がる。');
INSERT INTO type_skill_node VALUES (1, 103, 0), (1, 104, 0), (2, 111, 0), (2, 101, 1);

-- one element of each type-card kind
INSERT INTO type_waza VALUES (1, 'holy_slash', 1, 2, 3, 4);
INSERT INTO jpn_type_waza VALUES (1, '聖剣斬り', 'せいけんぎり', '相手1体に威力4の攻撃をする。');
INSERT INTO type_waza_node VALUES (1, 103, 0), (1, 101, 1);

INSERT INTO type_dogu VALUES (1, 'potion');
INSERT INTO jpn_type_dogu VALUES (1, '回復薬', 'かいふくやく', '味方1体の体力を2回復する。');
INSERT INTO type_dogu_node VALUES (1, 102, 0);

INSERT INTO type_sobi VALUES (1, 'knight_armor');
INSERT INTO jpn_type_sobi VALUES (1, '騎士の鎧', 'きしのよろい', '装備したキャラの防御力が2上がる。');
INSERT INTO type_sobi_node VALUES (1, 103, 0), (1, 104, 0);

INSERT INTO type_seiki VALUES (1, 'dragon_awakening');
INSERT INTO jpn_type_seiki VALUES (1, '竜の目覚め', 'りゅうのめざめ', '竜のキャラ1体を次の姿に進める。');
INSERT INTO type_seiki_node VALUES (1, 121, 0), (1, 123, 1);

INSERT INTO type_kankyo VALUES (1, 'capital_walls');
INSERT INTO jpn_type_kankyo VALUES (1, '王都の城壁', 'おうとのじょうへき', '味方全員の防御力が1上がる。');
INSERT INTO type_kankyo_node VALUES (1, 102, 0);
