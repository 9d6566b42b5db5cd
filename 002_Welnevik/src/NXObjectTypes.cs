/*
 * Converts the integer type and subtype codes that identify model objects into readable
 * constant-style names. The type name comes straight from a private enum whose member names are
 * the names returned. The subtype name comes from a large nested switch: the outer switch picks a
 * branch by type code, and only inside that branch is the subtype code read. A pair the switch
 * does not list gives an empty string. The two public methods share no state and need no setup, so
 * either can be called alone and in any order.
 */
namespace Welnevik
{
    /// <summary>
    /// A static holder with no fields, so both public methods are pure lookups over constants and
    /// give the same answer for the same input on every call. Callers must pass plain ints because
    /// the enum the codes are decoded through is private and cannot appear in a public signature.
    /// Any new code therefore has to be added both to the enum and, if it has named subtypes, to
    /// the switch in GetSubTypeName.
    /// </summary>
    public static class NXObjectTypes
    {
        /// <summary>
        /// Obtained from https://docs.plm.automation.siemens.com/data_services/resources/nx/12/api/attributes/en_US/types_grid.html
        /// </summary>

        private enum NXTypeEnum
        {
            /// <summary>
            /// The members run from 1 to 255 with one member per value and no gaps, so every int in
            /// that range names a member. 0, negative values and anything above 255 match no
            /// member. GetTypeName reads only this list, so renaming a member changes the text
            /// callers receive for that code.
            /// </summary>
            UF_dummy_type = 1,
            UF_point_type = 2,
            UF_line_type = 3,
            UF_solid_collection_type = 4,
            UF_circle_type = 5,
            UF_conic_type = 6,
            UF_spcurve_type = 7,
            UF_old_spline_type = 8,
            /// <summary>
            /// Two spline codes exist side by side, 8 and 9. Their subtype tables differ: 8 names
            /// only subtypes 1 and 2, while 9 names 0, 1 and 101. The same subtype number can
            /// therefore give different names depending on which of the two codes is passed.
            /// </summary>
            UF_spline_type = 9,
            UF_pattern_type = 10,
            UF_part_attribute_type = 11,
            UF_layer_category_type = 12,
            UF_kanji_type = 13,
            UF_boundary_type = 14,
            UF_group_type = 15,
            /// <summary>
            /// The run of surface types from 16 to 24 matters outside this enum too. The same
            /// numbers reappear as subtype codes under UF_face_type in GetSubTypeName, where
            /// subtype 16 is named UF_cylinder_subtype, 17 UF_cone_subtype and so on. If a value
            /// here changes, the face table must change with it.
            /// </summary>
            UF_cylinder_type = 16,
            UF_cone_type = 17,
            UF_sphere_type = 18,
            UF_surface_of_revolution_type = 19,
            UF_tabulated_cylinder_type = 20,
            UF_ruled_surface_type = 21,
            UF_bounded_plane_type = 22,
            UF_blended_face_type = 23,
            UF_sculptured_surface_type = 24,
            UF_drafting_entity_type = 25,
            UF_dimension_type = 26,
            UF_font_table_type = 27,
            UF_color_table_type = 28,
            UF_margin_type = 29,
            UF_gfem_property_set_type = 30,
            UF_caegeom_type = 31,
            UF_sfem_nxbc_type = 32,
            UF_gfem_element_type = 33,
            UF_meshpoint_type = 34,
            UF_caemisc_type = 35,
            UF_gfem_control_node_list_type = 36,
            UF_gfem_material_type = 37,
            UF_instance_type = 38,
            UF_connection_type = 39,
            UF_view_set_type = 40,
            UF_tool_type = 41,
            UF_sub_entity_for_dim_type = 42,
            /// <summary>
            /// Value 43 is also the face subtype code for UF_b_surface_subtype. This is the same
            /// pairing between a surface type value and a face subtype that the 16 to 24 run uses.
            /// </summary>
            UF_b_surface_type = 43,
            UF_validation_type = 44,
            UF_coordinate_system_type = 45,
            UF_plane_type = 46,
            UF_bounded_plane_loop_type = 47,
            UF_report_entity_type = 48,
            UF_report_entry_entity_type = 49,
            UF_nesting_type = 50,
            UF_tool_display_type = 51,
            UF_skeleton_ent_type = 52,
            UF_parameter_type = 53,
            UF_device_type = 54,
            UF_matrix_type = 55,
            UF_gear_type = 56,
            UF_gear_mesh_type = 57,
            UF_gear_train_type = 58,
            UF_camera_type = 59,
            UF_view_type = 60,
            UF_layout_type = 61,
            UF_drawing_type = 62,
            UF_component_type = 63,
            UF_reference_set_type = 64,
            /// <summary>
            /// 65 and 66 also serve as face subtype codes, for UF_offset_surface_subtype and
            /// UF_foreign_surface_subtype. Both of these types use the 0 and 10 subtype pair shared
            /// by the other surface types. UF_foreign_surf_type, code 190, has no face subtype tied
            /// to it.
            /// </summary>
            UF_offset_surface_type = 65,
            UF_foreign_surface_type = 66,
            UF_foreign_surface_data_type = 67,
            UF_occ_instance_type = 68,
            UF_occ_shadow_part_type = 69,
            /// <summary>
            /// These three consecutive codes, 70 to 72, have quite different subtype tables in
            /// GetSubTypeName. Solids use a dense 0 to 5 list. Faces use surface type codes as
            /// subtypes. Edges name only 0 and 3.
            /// </summary>
            UF_solid_type = 70,
            UF_face_type = 71,
            UF_edge_type = 72,
            UF_solid_composite_type = 73,
            UF_history_type = 74,
            UF_gfem_post_data_type = 75,
            UF_gfem_post_ferd_type = 76,
            UF_gfem_post_display_type = 77,
            UF_gfem_post_group_type = 78,
            UF_gfem_outline_type = 79,
            UF_gfem_local_csys_type = 80,
            UF_gfem_loader_type = 81,
            UF_sketch_tol_equation_type = 82,
            UF_sketch_tol_variable_type = 83,
            UF_sketch_tol_output_reqst_type = 84,
            UF_mdm_mechanism_type = 85,
            UF_mdm_joint_type = 86,
            UF_mdm_link_type = 87,
            UF_mdm_spring_type = 88,
            UF_mdm_motion_vector_type = 89,
            UF_mdm_force_type = 90,
            UF_shaft_stress_type = 91,
            UF_shaft_feature_type = 92,
            UF_shaft_load_type = 93,
            UF_shaft_support_type = 94,
            UF_shaft_section_type = 95,
            UF_shaft_type = 96,
            UF_mdm_marker_type = 97,
            UF_mdm_damper_type = 98,
            UF_mdm_torque_type = 99,
            /// <summary>
            /// Codes 100 to 129 form the machining block. Several of them use sparse subtype codes
            /// in the tens, hundreds or thousands rather than a dense list starting at 0: the
            /// operation, parameter set, master operation, control event, task and mthd types.
            /// </summary>
            UF_machining_operation_type = 100,
            UF_machining_path_type = 101,
            UF_table_column_type = 102,
            UF_machining_ude_map_type = 103,
            UF_data_declaration_type = 104,
            UF_machining_geometry_grp_type = 105,
            UF_machining_mach_tool_grp_type = 106,
            UF_machining_parameter_set_type = 107,
            UF_last_operation_pointer_type = 108,
            UF_machining_tool_type = 109,
            UF_machining_global_data_type = 110,
            UF_machining_geom_type = 111,
            UF_machining_null_grp_type = 112,
            UF_smart_container_type = 113,
            UF_machining_boundary_member_type = 114,
            UF_machining_master_operation_type = 115,
            UF_machining_post_command_type = 116,
            UF_machining_suboperation = 117,
            UF_machining_boundary_type = 118,
            UF_machining_control_event_type = 119,
            UF_machining_ncm_type = 120,
            UF_machining_task_type = 121,
            UF_machining_setup_type = 122,
            UF_machining_feedrate_type = 123,
            UF_machining_display_type = 124,
            UF_machining_dp_type = 125,
            UF_machining_pathindex_type = 126,
            UF_machining_tldsp_type = 127,
            UF_machining_mthd_type = 128,
            UF_machining_clip_type = 129,
            UF_render_set_type = 130,
            UF_sketch_tol_csys_type = 131,
            UF_sketch_tol_feature_type = 132,
            UF_sketch_tol_mating_type = 133,
            UF_sketch_type = 134,
            UF_ordinate_margin_type = 135,
            UF_phys_material_type = 136,
            UF_ug_libraries_type = 137,
            UF_faceted_model_data_type = 138,
            UF_faceted_model_type = 139,
            UF_flange_type = 140,
            UF_bend_type = 141,
            UF_flat_pattern_type = 142,
            UF_sheet_metal_type = 143,
            UF_table_type = 144,
            UF_mdm_genforce_type = 145,
            UF_sfem_composite_type = 146,
            UF_cam_cut_method_type = 147,
            UF_dimension_set_type = 148,
            UF_display_object_type = 149,
            UF_mdm_curve_curve_contact_type = 150,
            UF_prefix1_type = 151,
            UF_symbol_master_type = 152,
            UF_logic_part_master_type = 153,
            UF_draft_callout_type = 154,
            UF_smsp_product_definition_type = 155,
            UF_symbol_type = 156,
            UF_logic_part_type = 157,
            UF_smart_model_instance_type = 158,
            UF_datum_reference_frame_type = 159,
            UF_constraint_type = 160,
            UF_connection1_type = 161,
            UF_node_type = 162,
            UF_report_net_list_type = 163,
            UF_traceline_type = 164,
            UF_tabular_note_type = 165,
            UF_cam_material_type = 166,
            UF_rlist_type = 167,
            UF_route_route_type = 168,
            UF_analysis_type = 169,
            UF_report_type = 170,
            UF_cam_type = 171,
            UF_cam_body_type = 172,
            UF_cam_follower_type = 173,
            UF_machining_mfgftr_type = 174,
            UF_cam_solid_cross_section = 175,
            UF_mdm_contact_type = 176,
            UF_drafting_image_type = 177,
            UF_tracking_point_type = 178,
            UF_tool_holder_type = 179,
            UF_material_type = 180,
            UF_texture_type = 181,
            UF_light_source_type = 182,
            UF_curve_group_type = 183,
            UF_general_face_set_type = 184,
            UF_anim_traj_type = 185,
            UF_sheet_group_type = 186,
            UF_cs2_rigid_set_type = 187,
            UF_design_rule_type = 188,
            UF_thd_symbolic_data_type = 189,
            UF_foreign_surf_type = 190,
            UF_user_defined_object_type = 191,
            UF_generic_ent_int_sub_ent_type = 192,
            UF_generic_ent_real_sub_ent_type = 193,
            UF_symbol_font_type = 194,
            /// <summary>
            /// GetTypeName returns member names exactly as they are spelled here. This member's
            /// spelling is therefore the text a caller receives for code 195.
            /// </summary>
            UF_dataum_point_type = 195,
            UF_datum_axis_type = 196,
            UF_datum_plane_type = 197,
            UF_solid_section_type = 198,
            UF_section_edge_type = 199,
            UF_section_segment_type = 200,
            UF_solid_silhouette_type = 201,
            UF_section_line_type = 202,
            UF_solid_in_view_type = 203,
            UF_component_set_type = 204,
            UF_feature_type = 205,
            UF_zone_type = 206,
            UF_filter_type = 207,
            UF_promotion_type = 208,
            UF_mdm_measure_type = 209,
            UF_mdm_trace_type = 210,
            UF_mdm_interference_type = 211,
            UF_script_type = 212,
            UF_spreadsheet_type = 213,
            UF_reference_type = 214,
            UF_scalar_type = 215,
            UF_offset_type = 216,
            UF_direction_type = 217,
            UF_parametric_text_type = 218,
            UF_xform_type = 219,
            UF_route_control_point_type = 220,
            UF_route_port_type = 221,
            UF_route_segment_type = 222,
            UF_route_connection_type = 223,
            UF_route_stock_type = 224,
            UF_route_part_anchor_type = 225,
            UF_route_cross_section_type = 226,
            UF_route_stock_data_type = 227,
            UF_route_corner_type = 228,
            UF_route_part_type_type = 229,
            UF_fam_type = 230,
            UF_fam_attr_type = 231,
            UF_sfem_mesh_type = 232,
            UF_sfem_mesh_recipe_type = 233,
            UF_faceset_type = 234,
            UF_sfem_mesh_geometry_type = 235,
            UF_feature_cache_type = 236,
            UF_sfem_load_type = 237,
            UF_response_simulation_type = 238,
            UF_sfem_property_type = 239,
            UF_sfem_property_name_type = 240,
            UF_axis_type = 241,
            UF_cs2_vertex_type = 242,
            UF_cs2_constraint_type = 243,
            UF_cs2_constraint_system_type = 244,
            UF_attribute_category_type = 245,
            UF_attribute_type = 246,
            UF_note_type = 247,
            UF_tol_feature_instance_type = 248,
            UF_engineering_text_type = 249,
            UF_pmi_filter_type = 250,
            UF_tolerance_feature_type = 251,
            UF_leader_type = 252,
            UF_engineering_symbol_type = 253,
            UF_feature_control_frame_type = 254,
            /// <summary>
            /// This is the last member. A type code of 256 or higher has no member, so GetTypeName
            /// returns its digits and GetSubTypeName returns an empty string.
            /// </summary>
            UF_sfpp_post_type = 255
        }

        /// <summary>
        /// The outer switch selects one case by type code, and only inside that case is the subtype
        /// code compared. The same subtype number therefore means different things under different
        /// types: 10 gives UF_dim_diameter_subtype for dimensions (26) but
        /// UF_surface_normal_flipped_subtype for cylinders (16). Neither argument is range-checked.
        /// An unknown type, a known type with no subtype names, or an unlisted subtype all return
        /// the empty string rather than null or an exception. Example: (3, 101) gives
        /// UF_sketch_ref_line_subtype, while (3, 2) gives an empty string.
        /// </summary>
        public static string GetSubTypeName(int nxType, int nxSubtype)
        {
            // The starting value doubles as the not-found result. Any path that assigns nothing
            // falls through to the single return with this empty string still in place, so callers
            // should test for an empty result, not for null.
            string subTypeName = "";

            // In C#, casting an int to an enum does not throw even when no member has that value.
            // Such a value matches none of the case labels and ends up in default. That is why
            // arguments like 0, -1 or 999 are handled without error and simply give an empty
            // string.
            switch ((NXTypeEnum)nxType)
            {
                // A case whose only statement is break, as here, gives no name for any subtype
                // value, so the result stays empty whatever nxSubtype is. Many types further down
                // follow the same pattern. To give one of them subtype names, replace its break
                // with a switch or an if like the ones around it.
                case NXTypeEnum.UF_dummy_type:
                    break;
                // Points have three named subtypes, 0, 1 and 2. 0 gives UF_point_subtype, and 1
                // and 2 give the two names containing old. A subtype of 3 or more, or a negative
                // one, leaves the name empty.
                case NXTypeEnum.UF_point_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_point_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_old_point_1_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_old_point_2_subtype";
                            break;
                    }
                    break;
                // The line table jumps from 1 to 101. Subtype 101 names the sketch reference line,
                // and every value from 2 to 100 returns empty. Circles and splines below use the
                // same code 101 for their sketch reference forms.
                case NXTypeEnum.UF_line_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_line_normal_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_line_old_subtype";
                            break;
                        // 101 is the only subtype above 1 that lines name. Example: (3, 101)
                        // returns UF_sketch_ref_line_subtype, while (3, 100) returns an empty
                        // string.
                        case 101:
                            subTypeName = "UF_sketch_ref_line_subtype";
                            break;
                    }
                    break;
                // Solid collections, code 4, name no subtypes. Every call with this type returns
                // empty.
                case NXTypeEnum.UF_solid_collection_type:
                    break;
                // Open and closed circles are 0 and 1. 101 again marks the sketch reference
                // variant, matching lines and splines, so (5, 101) gives
                // UF_sketch_ref_circle_subtype.
                case NXTypeEnum.UF_circle_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_circle_open_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_circle_closed_subtype";
                            break;
                        case 101:
                            subTypeName = "UF_sketch_ref_circle_subtype";
                            break;
                    }
                    break;
                // Conic subtypes start at 2, not 0: 2 is the ellipse, 3 the parabola and 4 the
                // hyperbola. Subtypes 0 and 1 fall through to an empty result, so a caller cannot
                // assume the first subtype of every type is 0.
                case NXTypeEnum.UF_conic_type:
                    switch (nxSubtype)
                    {
                        case 2:
                            subTypeName = "UF_conic_ellipse_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_conic_parabola_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_conic_hyperbola_subtype";
                            break;
                    }
                    break;
                // The three forms run from 1 to 3: open, closed and periodic. 0 returns empty
                // here, even though many other types use 0 as their first subtype.
                case NXTypeEnum.UF_spcurve_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_spcurve_open_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_spcurve_closed_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_spcurve_periodic_subtype";
                            break;
                    }
                    break;
                // Only 1 and 2 are named, and the names returned are the same open and closed
                // spline names without old in them. Only the type code, 8 here, tells these apart
                // from other spline entries.
                case NXTypeEnum.UF_old_spline_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_spline_open_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_spline_closed_subtype";
                            break;
                    }
                    break;
                // Subtype 0 is the plain spline, 1 the b_spline form and 101 the sketch reference
                // spline, mirroring the 101 used for lines and circles. Values from 2 to 100
                // return empty.
                case NXTypeEnum.UF_spline_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_spline_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_b_curve_b_spline_subtype";
                            break;
                        case 101:
                            subTypeName = "UF_sketch_ref_spline_subtype";
                            break;
                    }
                    break;
                // Two named subtypes, 0 and 1; 1 is the point pattern form. Anything else,
                // including 2, returns empty.
                case NXTypeEnum.UF_pattern_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_pattern_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_pattern_point_subtype";
                            break;
                    }
                    break;
                // Part attributes name 0 and the cache form 1. Other values leave the empty
                // default.
                case NXTypeEnum.UF_part_attribute_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_part_attribute_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_part_attribute_cache_subtype";
                            break;
                    }
                    break;
                // Layer categories, kanji, boundaries and groups, codes 12 to 15, carry no subtype
                // names. Each of these four cases in a row returns empty.
                case NXTypeEnum.UF_layer_category_type:
                    break;
                case NXTypeEnum.UF_kanji_type:
                    break;
                case NXTypeEnum.UF_boundary_type:
                    break;
                case NXTypeEnum.UF_group_type:
                    break;
                // The surface types from cylinder to sculptured surface share one scheme: 0 names
                // the normal-parallel form and 10 the normal-flipped form, with nothing in
                // between. Example: (16, 10) gives UF_surface_normal_flipped_subtype, while (16,
                // 1) gives an empty string.
                case NXTypeEnum.UF_cylinder_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Same 0 and 10 pair as the cylinder. The returned name does not mention the
                // surface kind, so a caller that needs both should pair it with GetTypeName on the
                // same type code.
                case NXTypeEnum.UF_cone_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Spheres use the identical 0 and 10 mapping. (18, 0) and (16, 0) return the same
                // string.
                case NXTypeEnum.UF_sphere_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // This surface has four subtypes, splitting each of the 0 and 10 forms by
                // direction. 0 and 1 are parallel u and v, and 10 and 11 are flipped u and v. The
                // units digit picks the direction and the tens digit the normal sense. Example:
                // (19, 11) returns UF_surface_normal_flipped_v_subtype, while (19, 2) returns
                // empty.
                case NXTypeEnum.UF_surface_of_revolution_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_u_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_surface_normal_parallel_v_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_u_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_surface_normal_flipped_v_subtype";
                            break;
                    }
                    break;
                // Tabulated cylinders go back to the plain 0 and 10 pair used by the cylinder,
                // with no u or v split.
                case NXTypeEnum.UF_tabulated_cylinder_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Ruled surfaces use the same mapping as the cylinder, so the returned name alone
                // cannot tell them apart from other surfaces.
                case NXTypeEnum.UF_ruled_surface_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Bounded planes use the 0 and 10 pair as well. The plane type, 46, and the
                // bounded plane loop type, 47, have their own cases further down.
                case NXTypeEnum.UF_bounded_plane_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Same 0 and 10 mapping. The face subtype with the same number, 23, is named
                // UF_fillet_surface_subtype in the face table below.
                case NXTypeEnum.UF_blended_face_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Last of the consecutive surface types that use the 0 and 10 pair. The offset and
                // foreign surfaces further down reuse it.
                case NXTypeEnum.UF_sculptured_surface_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Drafting subtypes are dense from 1 to 22, then jump to 37 and 41. The values 0,
                // 23 to 36, 38 to 40 and anything above 41 return empty.
                case NXTypeEnum.UF_drafting_entity_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_draft_note_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_draft_label_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_draft_id_symbol_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_draft_fpt_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_draft_cntrline_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_draft_crosshatch_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_draft_assorted_parts_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_draft_intersection_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_draft_target_point_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_draft_user_defined_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_draft_area_fill_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_draft_solid_fill_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_draft_linear_cntrln_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_draft_full_cir_cntrln_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_draft_part_cir_cntrln_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_draft_full_blt_circle_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_draft_part_blt_circle_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_draft_offset_cntrpt_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_draft_cyl_cntrln_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_draft_sym_cntrln_subtype";
                            break;
                        case 21:
                            subTypeName = "UF_draft_block_cntrln_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_draft_label_on_parent_subtype";
                            break;
                        // One of the two isolated codes past the dense run. Example: (25, 37)
                        // gives UF_draft_point_subtype, while (25, 30) gives an empty string.
                        case 37:
                            subTypeName = "UF_draft_point_subtype";
                            break;
                        case 41:
                            subTypeName = "UF_draft_facet_subtype";
                            break;
                    }
                    break;
                // Dimensions are numbered 1 to 20 with no gaps, so any subtype in that range gives
                // a name and 0 does not. Example: (26, 9) gives UF_dim_radius_subtype. 13 and 14,
                // the ordinate horizontal and vertical dimensions, are the same numbers the
                // ordinate margin type uses for its horizontal and vertical forms.
                case NXTypeEnum.UF_dimension_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_dim_horizontal_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_dim_vertical_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_dim_parallel_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_dim_cylindrical_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_dim_perpendicular_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_dim_angular_minor_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_dim_angular_major_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_dim_arc_length_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_dim_radius_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_dim_diameter_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_dim_hole_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_dim_conc_circle_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_dim_ordinate_horiz_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_dim_ordinate_vert_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_dim_assorted_parts_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_dim_folded_radius_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_dim_chain_dimensions_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_dim_ordinate_origin_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_dim_perimeter_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_dim_chamfer_subtype";
                            break;
                    }
                    break;
                // Font tables, color tables and margins, 27 to 29, have no subtype names. All
                // three cases return empty.
                case NXTypeEnum.UF_font_table_type:
                    break;
                case NXTypeEnum.UF_color_table_type:
                    break;
                case NXTypeEnum.UF_margin_type:
                    break;
                // Only 1, 2, 3 and 7 are named. Subtypes 0 and 4 to 6 leave the result empty.
                case NXTypeEnum.UF_gfem_property_set_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_property_set_form_1_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mdm_constraint_point_on_surface_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_gfem_property_set_form_3_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_gfem_property_set_form_7_subtype";
                            break;
                    }
                    break;
                // Nine subtypes, 1 to 9, with no gaps. The first seven carry gfem load names and 8
                // and 9 carry caegeom names, so the prefix of the result does not always match the
                // type.
                case NXTypeEnum.UF_caegeom_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_load_force_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_gfem_load_moment_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_gfem_load_displacement_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_gfem_load_rotation_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_gfem_load_nodal_temp_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_gfem_load_edge_pressure_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_gfem_load_face_pressure_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_caegeom_region_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_caegeom_face_subtype";
                            break;
                    }
                    break;
                // Four subtypes from 0 to 3. Subtype 0 gives a gfem node name while 1 to 3 give
                // sfem names.
                case NXTypeEnum.UF_sfem_nxbc_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_gfem_node_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sfem_nxload_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_nxconstraint_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfem_nxssso_subtype";
                            break;
                    }
                    break;
                // Element forms 1 to 10 map to names that contain the same number, so (33, n) for
                // n from 1 to 10 gives UF_gfem_element_form_n_subtype. 0 and 11 upward give an
                // empty string.
                case NXTypeEnum.UF_gfem_element_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_element_form_1_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_gfem_element_form_2_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_gfem_element_form_3_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_gfem_element_form_4_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_gfem_element_form_5_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_gfem_element_form_6_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_gfem_element_form_7_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_gfem_element_form_8_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_gfem_element_form_9_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_gfem_element_form_10_subtype";
                            break;
                    }
                    break;
                case NXTypeEnum.UF_meshpoint_type:
                    // Types that name a single subtype use an if in place of a switch. Any other
                    // subtype value leaves the result empty.
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_ferd_subtype";
                    break;
                // Four subtypes, 0 to 3. 0 gives a gfem annotation name and 1 to 3 give caemisc
                // names.
                case NXTypeEnum.UF_caemisc_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_gfem_annotation_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_caemisc_edge_density_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_caemisc_face_density_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_caemisc_mmc_subtype";
                            break;
                    }
                    break;
                // A single named subtype, 0. Any other value returns empty.
                case NXTypeEnum.UF_gfem_control_node_list_type:
                    if (nxSubtype == 0)
                        subTypeName = "UF_gfem_control_node_list_subtype";
                    break;
                // Only subtype 0 is named. This is the gfem material; the unrelated codes 136, 166
                // and 180 have cases of their own further down.
                case NXTypeEnum.UF_gfem_material_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_material_subtype";
                    break;
                // Instances, code 38, name no subtypes.
                case NXTypeEnum.UF_instance_type:
                    break;
                // Connections name three subtypes from 0 to 2. The separate connection1 type, 161,
                // names none.
                case NXTypeEnum.UF_connection_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_connection_normal_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_connection_offpage_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_connection_special_subtype";
                            break;
                    }
                    break;
                // Only 0 is named for view sets. The view type, 60, has its own much larger table.
                case NXTypeEnum.UF_view_set_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_view_set_subtype";
                    break;
                // Tools, code 41, have no subtype names. Machining tools, 109, do.
                case NXTypeEnum.UF_tool_type:
                    break;
                // Three subtypes, 1 to 3, for lines, arcs and text. 0 returns empty.
                case NXTypeEnum.UF_sub_entity_for_dim_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_dim_sub_line_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_dim_sub_arc_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_dim_sub_text_subtype";
                            break;
                    }
                    break;
                // 0 names the bezier form and 1 the b_spline form of this surface. This type code,
                // 43, is also a face subtype code.
                case NXTypeEnum.UF_b_surface_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_b_surface_bezier_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_b_surface_b_spline_subtype";
                            break;
                    }
                    break;
                // Validation objects, code 44, have no subtype names.
                case NXTypeEnum.UF_validation_type:
                    break;
                // Four coordinate system subtypes, 0 to 3, of which 1 is the WCS form. Values
                // outside 0 to 3 return empty.
                case NXTypeEnum.UF_coordinate_system_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_csys_normal_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_csys_wcs_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_csys_cylindrical_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_csys_spherical_subtype";
                            break;
                    }
                    break;
                // Plane objects, code 46, return empty for every subtype, unlike the bounded
                // plane, which uses the 0 and 10 pair.
                case NXTypeEnum.UF_plane_type:
                    break;
                // Only subtype 0 is named for bounded plane loops.
                case NXTypeEnum.UF_bounded_plane_loop_type:
                    if (nxSubtype == 0)
                        subTypeName = "UF_bounded_plane_loop_subtype";
                    break;
                // Unlike most single-subtype types, this one and the next name subtype 1 rather
                // than 0. So (48, 0) returns empty and (48, 1) returns
                // UF_report_parts_list_subtype.
                case NXTypeEnum.UF_report_entity_type:
                    if (nxSubtype == 1) 
                        subTypeName = "UF_report_parts_list_subtype";
                    break;
                // Subtype 1 again, here for the parts-list entry. (49, 0) returns empty.
                case NXTypeEnum.UF_report_entry_entity_type:
                    if (nxSubtype == 1) 
                        subTypeName = "UF_report_parts_list_entry_subtype";
                    break;
                // Nesting objects, code 50, name no subtypes.
                case NXTypeEnum.UF_nesting_type:
                    break;
                // Two subtypes, 0 and 1. The second is named for mcs display rather than tool
                // display.
                case NXTypeEnum.UF_tool_display_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_tool_display_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mcs_display_subtype";
                            break;
                    }
                    break;
                // Six subtypes from 1 to 6, mostly grids of different kinds. 0 is not named.
                case NXTypeEnum.UF_skeleton_ent_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_skeleton_grid_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_skeleton_wind_bords_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_skeleton_wcs_display_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_skeleton_modeling_grid_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_skeleton_drawing_grid_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_skeleton_sketcher_grid_subtype";
                            break;
                    }
                    break;
                // The largest table in this method after the control event type. Subtypes 1 to 26
                // and 30 to 73 are each named, leaving 0, 27 to 29 and anything above 73 empty. A
                // few names here, for 23, 24 and 38, lack the _subtype ending, so callers should
                // not rely on that ending being present.
                case NXTypeEnum.UF_parameter_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_parm_mach_global_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_parm_lathe_global_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_parm_lathe_rough_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_parm_lathe_finish_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_parm_lathe_groove_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_parm_lathe_thread_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_parm_drill_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_parm_mill_global_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_parm_profile_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_parm_follow_pocket_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_parm_zig_zag_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_parm_surf_contour_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_parm_solid_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_parm_solid_color_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_parm_point_to_point_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_parm_dimensions_data_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_parm_kanji_data_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_parm_schematics_data_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_parm_menu_table_data_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_parm_ug_data_subtype";
                            break;
                        case 21:
                            subTypeName = "UF_parm_display_data_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_parm_layer_data_subtype";
                            break;
                        case 23:
                            // One of the names without the _subtype ending, together with 24 and
                            // 38. A caller that strips or matches on a suffix needs to allow for
                            // these.
                            subTypeName = "UF_parm_gfem_femcom";
                            break;
                        case 24:
                            subTypeName = "UF_parm_gfem_poscom";
                            break;
                        case 25:
                            subTypeName = "UF_parm_model_bounds_subtype";
                            break;
                        case 26:
                            subTypeName = "UF_parm_diagram_subtype";
                            break;
                        // The table resumes here after the gap. Example: (53, 30) gives
                        // UF_parm_sheet_metal_subtype, while (53, 28) gives an empty string.
                        case 30:
                            subTypeName = "UF_parm_sheet_metal_subtype";
                            break;
                        case 31:
                            subTypeName = "UF_parm_ladder_diagram_subtype";
                            break;
                        case 32:
                            subTypeName = "UF_parm_calculator_subtype";
                            break;
                        case 33:
                            subTypeName = "UF_parm_member_view_subtype";
                            break;
                        case 34:
                            subTypeName = "UF_parm_sketch_tol_data_subtype";
                            break;
                        case 35:
                            subTypeName = "UF_parm_hidden_line_subtype";
                            break;
                        case 36:
                            subTypeName = "UF_parm_font_table_subtype";
                            break;
                        case 37:
                            subTypeName = "UF_parm_rapid_proto_subtype";
                            break;
                        case 38:
                            subTypeName = "UF_parm_drawing_control";
                            break;
                        case 39:
                            subTypeName = "UF_parm_section_line_subtype";
                            break;
                        case 40:
                            subTypeName = "UF_parm_retain_ann_subtype";
                            break;
                        case 41:
                            subTypeName = "UF_parm_sfem_subtype";
                            break;
                        case 42:
                            subTypeName = "UF_parm_annotation_subtype";
                            break;
                        case 43:
                            subTypeName = "UF_parm_crvtr_disp_subtype";
                            break;
                        case 44:
                            subTypeName = "UF_parm_drawings_subtype";
                            break;
                        case 45:
                            subTypeName = "UF_parm_modeling_subtype";
                            break;
                        case 46:
                            subTypeName = "UF_parm_tabular_note_subtype";
                            break;
                        case 47:
                            subTypeName = "UF_parm_parts_list_subtype";
                            break;
                        case 48:
                            subTypeName = "UF_parm_units_subtype";
                            break;
                        case 49:
                            subTypeName = "UF_parm_navigation_data_subtype";
                            break;
                        case 50:
                            subTypeName = "UF_parm_jack_env_subtype";
                            break;
                        case 51:
                            subTypeName = "UF_parm_caemodl_vertex_subtype";
                            break;
                        case 52:
                            subTypeName = "UF_parm_caemodl_edge_subtype";
                            break;
                        case 53:
                            subTypeName = "UF_parm_caemodl_face_subtype";
                            break;
                        case 54:
                            subTypeName = "UF_parm_caemodl_region_subtype";
                            break;
                        case 55:
                            subTypeName = "UF_parm_caemodl_body_subtype";
                            break;
                        case 56:
                            subTypeName = "UF_parm_sheet_metal_design_subtype";
                            break;
                        case 57:
                            subTypeName = "UF_parm_cae_post_main_subtype";
                            break;
                        case 58:
                            subTypeName = "UF_parm_caeabs_main_subtype";
                            break;
                        case 59:
                            subTypeName = "UF_parm_wizard_subtype";
                            break;
                        case 60:
                            subTypeName = "UF_parm_main_fem_subtype";
                            break;
                        case 61:
                            subTypeName = "UF_parm_main_sim_subtype";
                            break;
                        case 62:
                            subTypeName = "UF_parm_ship_building_subtype";
                            break;
                        case 63:
                            subTypeName = "UF_parm_pmi_data_subtype";
                            break;
                        case 64:
                            subTypeName = "UF_parm_global_set_subtype";
                            break;
                        case 65:
                            subTypeName = "UF_parm_field_main_subtype";
                            break;
                        case 66:
                            subTypeName = "UF_parm_kmc_main_subtype";
                            break;
                        case 67:
                            subTypeName = "UF_parm_cae_so_manager_subtype";
                            break;
                        case 68:
                            subTypeName = "UF_parm_aero_sheet_metal_subtype";
                            break;
                        case 69:
                            subTypeName = "UF_parm_flex_pcb_design_subtype";
                            break;
                        case 70:
                            subTypeName = "UF_parm_caemodl_volume_subtype";
                            break;
                        case 71:
                            subTypeName = "UF_parm_section_list_subtype";
                            break;
                        case 72:
                            subTypeName = "UF_parm_autopopulate_subtype";
                            break;
                        case 73:
                            subTypeName = "UF_parm_cae_ideal_main_subtype";
                            break;
                    }
                    break;
                // Devices, matrices, the three gear types and cameras, codes 54 to 59, carry no
                // subtype names. Each case returns empty.
                case NXTypeEnum.UF_device_type:
                    break;
                case NXTypeEnum.UF_matrix_type:
                    break;
                case NXTypeEnum.UF_gear_type:
                    break;
                case NXTypeEnum.UF_gear_mesh_type:
                    break;
                case NXTypeEnum.UF_gear_train_type:
                    break;
                case NXTypeEnum.UF_camera_type:
                    break;
                // View subtypes run from 0 to 13 without gaps. Subtype 10 is the drawing sheet
                // view, and the drawing type itself has no subtype names.
                case NXTypeEnum.UF_view_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_view_section_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_view_instance_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_view_imported_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_view_base_member_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_view_orthographic_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_view_auxiliary_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_view_detail_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_view_modeling_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_view_user_defined_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_view_graph_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_view_drawing_sheet_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_view_cae_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_view_break_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_view_query_result_subtype";
                            break;
                    }
                    break;
                // Two layout subtypes, 0 and 1: normal and canned.
                case NXTypeEnum.UF_layout_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_normal_layout_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_canned_layout_subtype";
                            break;
                    }
                    break;
                // Drawings return empty for any subtype. The drawing-sheet name is reached through
                // the view type with subtype 10 instead.
                case NXTypeEnum.UF_drawing_type:
                    break;
                // Three subtypes, 0 to 2. Subtypes 1 and 2 name occurrence forms rather than
                // components.
                case NXTypeEnum.UF_component_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_component_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_part_occurrence_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_shadow_part_occ_subtype";
                            break;
                    }
                    break;
                // Reference sets name 0 to 6 without gaps. 7 and above return empty.
                case NXTypeEnum.UF_reference_set_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_reference_design_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_reference_tool_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_reference_parameter_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_reference_cam_template_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_reference_cam_task_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_reference_design_model_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_reference_design_lightweight_subtype";
                            break;
                    }
                    break;
                // The offset surface uses the 0 and 10 pair shared by the other surface types.
                case NXTypeEnum.UF_offset_surface_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // The foreign surface uses the same 0 and 10 pair.
                case NXTypeEnum.UF_foreign_surface_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_surface_normal_parallel_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_surface_normal_flipped_subtype";
                            break;
                    }
                    break;
                // Foreign surface data, code 67, has no subtype names.
                case NXTypeEnum.UF_foreign_surface_data_type:
                    break;
                // Only subtype 0 is named. Any other value returns empty.
                case NXTypeEnum.UF_occ_instance_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_occ_instance_subtype";
                    break;
                // Only subtype 0 is named, and the name returned, UF_explosion_subtype, does not
                // contain the type's own name. Map it back through GetTypeName if the type is
                // needed.
                case NXTypeEnum.UF_occ_shadow_part_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_explosion_subtype";
                    break;
                // Solids name six subtypes, 0 to 5. Several of them, such as face and edge, carry
                // names that also exist as separate type codes.
                case NXTypeEnum.UF_solid_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_solid_body_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_solid_swept_body_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_solid_face_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_solid_edge_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_solid_silhouette_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_solid_foreign_surf_subtype";
                            break;
                    }
                    break;
                // Face subtypes are not a list starting at 0. Each one equals the enum value of
                // the matching surface type, so only 16 to 24, 43, 65 and 66 are named.
                case NXTypeEnum.UF_face_type:
                    switch (nxSubtype)
                    {
                        // Because each code here equals a surface type value, GetTypeName(16)
                        // gives UF_cylinder_type for the same number. Example: (71, 43) returns
                        // UF_b_surface_subtype, while (71, 0) returns an empty string.
                        case 16:
                            subTypeName = "UF_cylinder_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_cone_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_sphere_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_surface_of_revolution_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_tabulated_cylinder_subtype";
                            break;
                        case 21:
                            subTypeName = "UF_ruled_surface_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_bounded_plane_subtype";
                            break;
                        case 23:
                            subTypeName = "UF_fillet_surface_subtype";
                            break;
                        case 24:
                            subTypeName = "UF_sculptured_surface_subtype";
                            break;
                        case 43:
                            subTypeName = "UF_b_surface_subtype";
                            break;
                        case 65:
                            subTypeName = "UF_offset_surface_subtype";
                            break;
                        case 66:
                            subTypeName = "UF_foreign_surface_subtype";
                            break;
                    }
                    break;
                // Edges name only 0 and 3, as UF_edge_0_subtype and UF_edge_3_subtype. 1 and 2
                // return empty.
                case NXTypeEnum.UF_edge_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_edge_0_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_edge_3_subtype";
                            break;
                    }
                    break;
                // Solid composites and history objects, 73 and 74, have no subtype names.
                case NXTypeEnum.UF_solid_composite_type:
                    break;
                case NXTypeEnum.UF_history_type:
                    break;
                // Only subtype 0 is named for post data.
                case NXTypeEnum.UF_gfem_post_data_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_post_data_subtype";
                    break;
                // Three subtypes from 1 to 3, for control, element and node. 0 returns empty.
                case NXTypeEnum.UF_gfem_post_ferd_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_control_ferd_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_gfem_element_ferd_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_gfem_node_ferd_subtype";
                            break;
                    }
                    break;
                // Display subtypes are 1, 2 and 4. 3 is skipped and returns empty.
                case NXTypeEnum.UF_gfem_post_display_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_vctr_display_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_gfem_deflected_dsp_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_gfem_vctr_deflctd_dsp_subtype";
                            break;
                    }
                    break;
                // Post groups name only 0. The outline type that follows does the same.
                case NXTypeEnum.UF_gfem_post_group_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_post_group_subtype";
                    break;
                case NXTypeEnum.UF_gfem_outline_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_outline_subtype";
                    break;
                // Three local coordinate system forms from 1 to 3: rect, cyl and spher. The
                // sketch_tol csys type later uses the same three numbers for the same three forms.
                case NXTypeEnum.UF_gfem_local_csys_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_gfem_local_csys_rect_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_gfem_local_csys_cyl_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_gfem_local_csys_spher_subtype";
                            break;
                    }
                    break;
                // Only subtype 0 is named for the loader.
                case NXTypeEnum.UF_gfem_loader_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_gfem_loader_subtype";
                    break;
                // Equation subtypes are 0 to 5 and 8 to 10. 6 and 7 are skipped and return empty.
                case NXTypeEnum.UF_sketch_tol_equation_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sketch_header_equ_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sketch_1_var_equ_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sketch_geo_equ_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sketch_geo2_equ_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sketch_dimension_equ_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_sketch_regular_equ_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_sketch_8_equ_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_sketch_sym_equ_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_sketch_inferred_equ_subtype";
                            break;
                    }
                    break;
                // Two parallel runs: 0 to 5 name the variables and 100 to 105 the fixed versions
                // of the same six. Adding 100 to a code in the first run gives its fixed
                // counterpart. Example: (83, 3) is the line-angle variable and (83, 103) the fixed
                // line-angle one.
                case NXTypeEnum.UF_sketch_tol_variable_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sketch_circle_ep_var_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sketch_param_pnt_var_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sketch_invisible_var_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sketch_line_angle_var_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sketch_arc_angle_var_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_sketch_bcurve_slope_var_subtype";
                            break;
                        // The fixed run starts here. Codes 6 to 99 and anything above 105 return
                        // empty.
                        case 100:
                            subTypeName = "UF_sketch_fixed_circle_ep_var_subtype";
                            break;
                        case 101:
                            subTypeName = "UF_sketch_fixed_param_pnt_var_subtype";
                            break;
                        case 102:
                            subTypeName = "UF_sketch_fixed_invisible_var_subtype";
                            break;
                        case 103:
                            subTypeName = "UF_sketch_fixed_line_angle_var_subtype";
                            break;
                        case 104:
                            subTypeName = "UF_sketch_fixed_arc_angle_var_subtype";
                            break;
                        case 105:
                            subTypeName = "UF_sketch_fixed_bcurve_slope_var_subtype";
                            break;
                    }
                    break;
                // Output requests and mechanisms, 84 and 85, have no subtype names.
                case NXTypeEnum.UF_sketch_tol_output_reqst_type:
                    break;
                case NXTypeEnum.UF_mdm_mechanism_type:
                    break;
                // Joint subtypes begin at 3 and run without gaps to 28. From 3 to 20 they come in
                // pairs where the even code is the fixed form of the odd one before it, for
                // example 9 screw and 10 screw_fixed. 0 to 2 return empty.
                case NXTypeEnum.UF_mdm_joint_type:
                    switch (nxSubtype)
                    {
                        case 3:
                            subTypeName = "UF_mdm_revolute_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_mdm_revolute_fixed_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mdm_slider_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_mdm_slider_fixed_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mdm_cylinder_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_mdm_cylinder_fixed_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_mdm_screw_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_mdm_screw_fixed_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_mdm_universal_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_mdm_universal_fixed_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_mdm_sphere_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_mdm_sphere_fixed_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_mdm_planar_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_mdm_planar_fixed_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_mdm_gear_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_mdm_gear_fixed_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_mdm_rckpn_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mdm_rckpn_fixed_subtype";
                            break;
                        // Past 20 the pairing changes: 21 to 23 are three pt_crv variants, 24 to
                        // 26 stand alone, and 27 and 28 form a pair again.
                        case 21:
                            subTypeName = "UF_mdm_pt_crv_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_mdm_pt_crv_fixed_curve_subtype";
                            break;
                        case 23:
                            subTypeName = "UF_mdm_pt_crv_fixed_point_subtype";
                            break;
                        case 24:
                            subTypeName = "UF_mdm_crv_crv_subtype";
                            break;
                        case 25:
                            subTypeName = "UF_mdm_cable_subtype";
                            break;
                        case 26:
                            subTypeName = "UF_mdm_joint_fixed_subtype";
                            break;
                        case 27:
                            subTypeName = "UF_mdm_cv_subtype";
                            break;
                        case 28:
                            subTypeName = "UF_mdm_cv_fixed_subtype";
                            break;
                    }
                    break;
                // Links, code 87, have no subtype names.
                case NXTypeEnum.UF_mdm_link_type:
                    break;
                // Springs name nine subtypes, 1 to 9, with no gaps. 0 returns empty.
                case NXTypeEnum.UF_mdm_spring_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_mdm_spring_trans_2_pt_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mdm_spring_trans_slider_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_mdm_spring_comp_2_pt_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_mdm_spring_comp_slider_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mdm_spring_rot_rev_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_mdm_spring_rot_cam_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mdm_spring_trans_cam_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_mdm_spring_trans_ext_links_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_mdm_spring_trans_ext_slider_subtype";
                            break;
                    }
                    break;
                // Motion vectors and forces, 89 and 90, have no subtype names.
                case NXTypeEnum.UF_mdm_motion_vector_type:
                    break;
                case NXTypeEnum.UF_mdm_force_type:
                    break;
                // The six shaft types, 91 to 96, have no subtype names. All six cases return
                // empty.
                case NXTypeEnum.UF_shaft_stress_type:
                    break;
                case NXTypeEnum.UF_shaft_feature_type:
                    break;
                case NXTypeEnum.UF_shaft_load_type:
                    break;
                case NXTypeEnum.UF_shaft_support_type:
                    break;
                case NXTypeEnum.UF_shaft_section_type:
                    break;
                case NXTypeEnum.UF_shaft_type:
                    break;
                // Marker subtypes are 0 to 2: inertia, user defined and cofm.
                case NXTypeEnum.UF_mdm_marker_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mdm_inertia_marker_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mdm_user_defined_marker_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mdm_cofm_marker_subtype";
                            break;
                    }
                    break;
                // Damper subtypes start at 6 and end at 8. Subtypes 0 to 5 return empty.
                case NXTypeEnum.UF_mdm_damper_type:
                    switch (nxSubtype)
                    {
                        case 6:
                            subTypeName = "UF_mdm_damper_2_links_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mdm_damper_slider_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_mdm_damper_rot_rev_subtype";
                            break;
                    }
                    break;
                // Only subtype 2 is named. 0 and 1 return an empty string.
                case NXTypeEnum.UF_mdm_torque_type:
                    if (nxSubtype == 2) 
                        subTypeName = "UF_mdm_torque_form_subtype";
                    break;
                // Operation subtypes are sparse codes grouped by hundreds: 1, 2 and 10, then 110,
                // the clusters 210 to 211 and 260 to 266, turning codes from 510 to 560 in steps
                // of 10, and then every hundred from 600 to 1600. Many of these codes and names
                // recur under the parameter set type, so the name alone does not show which of the
                // two types an object had.
                case NXTypeEnum.UF_machining_operation_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_mach_instanced_oper_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mach_orphan_oper_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_mach_oldopr_subtype";
                            break;
                        case 110:
                            subTypeName = "UF_mach_pocket_subtype";
                            break;
                        case 210:
                            subTypeName = "UF_mach_surface_contour_subtype";
                            break;
                        case 211:
                            subTypeName = "UF_mach_vasc_subtype";
                            break;
                        case 260:
                            subTypeName = "UF_mach_cavity_milling_subtype";
                            break;
                        case 261:
                            subTypeName = "UF_mach_face_milling_subtype";
                            break;
                        case 262:
                            subTypeName = "UF_mach_volumn_milling_subtype";
                            break;
                        case 263:
                            subTypeName = "UF_mach_zlevel_milling_subtype";
                            break;
                        case 264:
                            subTypeName = "UF_mach_fb_hole_milling_subtype";
                            break;
                        case 265:
                            subTypeName = "UF_mach_plunge_milling_subtype";
                            break;
                        case 266:
                            subTypeName = "UF_mach_vazl_milling_subtype";
                            break;
                        // The turn group is spaced by 10. Example: (100, 540) gives
                        // UF_mach_turn_thread_subtype, while (100, 545) gives an empty string.
                        case 510:
                            subTypeName = "UF_mach_turn_rough_subtype";
                            break;
                        case 520:
                            subTypeName = "UF_mach_turn_finish_subtype";
                            break;
                        case 530:
                            subTypeName = "UF_mach_turn_teachmode_subtype";
                            break;
                        case 540:
                            subTypeName = "UF_mach_turn_thread_subtype";
                            break;
                        case 550:
                            subTypeName = "UF_mach_turn_cdrill_subtype";
                            break;
                        case 560:
                            subTypeName = "UF_mach_turn_auxiliary_subtype";
                            break;
                        case 600:
                            subTypeName = "UF_mach_hole_making_subtype";
                            break;
                        case 700:
                            subTypeName = "UF_mach_wedm_subtype";
                            break;
                        case 800:
                            subTypeName = "UF_mach_mill_ud_subtype";
                            break;
                        case 900:
                            subTypeName = "UF_mach_gmc_subtype";
                            break;
                        case 1000:
                            subTypeName = "UF_mach_probing_subtype";
                            break;
                        case 1100:
                            subTypeName = "UF_mach_mill_mc_subtype";
                            break;
                        case 1200:
                            subTypeName = "UF_mach_lathe_mc_subtype";
                            break;
                        case 1300:
                            subTypeName = "UF_mach_wedm_mc_subtype";
                            break;
                        case 1400:
                            subTypeName = "UF_mach_lathe_ud_subtype";
                            break;
                        case 1500:
                            subTypeName = "UF_mach_wedm_ud_subtype";
                            break;
                        case 1600:
                            subTypeName = "UF_mach_mass_edit_subtype";
                            break;
                    }
                    break;
                // Only subtype 0 is named for machining paths.
                case NXTypeEnum.UF_machining_path_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_machining_path_subtype";
                    break;
                // Table columns, ude maps and data declarations, 102 to 104, name no subtypes.
                case NXTypeEnum.UF_table_column_type:
                    break;
                case NXTypeEnum.UF_machining_ude_map_type:
                    break;
                case NXTypeEnum.UF_data_declaration_type:
                    break;
                // Group subtypes go in steps of 10 from 10 to 170, with extra codes 35, 65 and 67
                // in between. Anything else, including 0, is empty. Names beginning mill, turn and
                // wedm occupy separate stretches of the range.
                case NXTypeEnum.UF_machining_geometry_grp_type:
                    switch (nxSubtype)
                    {
                        case 10:
                            subTypeName = "UF_mill_geom_featr_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mill_bnd_featr_subtype";
                            break;
                        case 30:
                            subTypeName = "UF_mill_orient_subtype";
                            break;
                        case 35:
                            subTypeName = "UF_mill_volume_featr_subtype";
                            break;
                        case 40:
                            subTypeName = "UF_turn_geom_subtype";
                            break;
                        case 50:
                            subTypeName = "UF_turn_bnd_subtype";
                            break;
                        case 60:
                            subTypeName = "UF_turn_orient_subtype";
                            break;
                        case 65:
                            subTypeName = "UF_turn_featr_subtype";
                            break;
                        case 67:
                            subTypeName = "UF_turn_avoidance_subtype";
                            break;
                        case 70:
                            subTypeName = "UF_mach_wedm_external_group_subtype";
                            break;
                        case 80:
                            subTypeName = "UF_mach_wedm_internal_group_subtype";
                            break;
                        case 90:
                            subTypeName = "UF_mach_wedm_open_group_subtype";
                            break;
                        case 100:
                            subTypeName = "UF_mach_wedm_nocore_group_subtype";
                            break;
                        case 110:
                            subTypeName = "UF_mach_wedm_feature_group_subtype";
                            break;
                        case 120:
                            subTypeName = "UF_wedm_orient_subtype";
                            break;
                        case 130:
                            subTypeName = "UF_drill_geom_featr_subtype";
                            break;
                        case 140:
                            subTypeName = "UF_ncfeatr_udf_subtype";
                            break;
                        case 150:
                            subTypeName = "UF_ncfeatr_uda_subtype";
                            break;
                        case 160:
                            subTypeName = "UF_fbm_geom_subtype";
                            break;
                        case 170:
                            subTypeName = "UF_mill_text_featr_subtype";
                            break;
                    }
                    break;
                // Subtypes 0 to 17 are dense, then come 100 to 102 and a lone 999. Everything
                // between 18 and 99, and between 103 and 998, returns empty.
                case NXTypeEnum.UF_machining_mach_tool_grp_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_machining_mach_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_machining_mach_turret_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_machining_mach_pocket_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_machining_mach_kim_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_machining_mach_kim_comp_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_machining_mach_kim_degof_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_machining_mach_kim_junction_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_machining_mach_kim_valuator_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_machining_mach_sim_kim_pocket_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_machining_mach_sim_kim_tool_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_machining_mach_kim_main_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_machining_mach_kim_display_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_machining_mach_kim_collision_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_machining_mach_sim_kim_main_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_machining_mach_sim_kim_gouge_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_machining_mach_mtb_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_machining_mach_head_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_machining_mach_sim_kim_ipw_subtype";
                            break;
                        // This small run, 100 to 102, names the dyn ipw forms. It is separate from
                        // the plain ipw code at 999.
                        case 100:
                            subTypeName = "UF_machining_mach_dyn_ipw_subtype";
                            break;
                        case 101:
                            subTypeName = "UF_machining_mach_dyn_ipw_turn_subtype";
                            break;
                        case 102:
                            subTypeName = "UF_machining_mach_dyn_ipw_mill_subtype";
                            break;
                        // The highest code in this table. Example: (106, 999) gives
                        // UF_machining_mach_ipw_subtype, while (106, 998) gives an empty string.
                        case 999:
                            subTypeName = "UF_machining_mach_ipw_subtype";
                            break;
                    }
                    break;
                // Sparse like the operation type. 11, 13 and 17 give the names ending post_cmnds.
                // The rest sit in clusters from 110 to 461, then 700, 800 and every hundred from
                // 1100 to 1600. The codes 110, 210, 211, 260, 700, 800 and 1100 to 1600 give the
                // same names as under the operation type.
                case NXTypeEnum.UF_machining_parameter_set_type:
                    switch (nxSubtype)
                    {
                        case 11:
                            subTypeName = "UF_mach_mill_post_cmnds_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_mach_lathe_post_cmnds_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_mach_wed_post_cmnds_subtype";
                            break;
                        case 110:
                            subTypeName = "UF_mach_pocket_subtype";
                            break;
                        case 210:
                            subTypeName = "UF_mach_surface_contour_subtype";
                            break;
                        case 211:
                            subTypeName = "UF_mach_vasc_subtype";
                            break;
                        case 220:
                            subTypeName = "UF_mach_gssm_main_op_subtype";
                            break;
                        case 221:
                            subTypeName = "UF_mach_gssm_sub_op_subtype";
                            break;
                        case 222:
                            subTypeName = "UF_mach_gssm_grip_subtype";
                            break;
                        case 230:
                            subTypeName = "UF_mach_param_line_subtype";
                            break;
                        case 240:
                            subTypeName = "UF_mach_zig_zag_surf_subtype";
                            break;
                        case 250:
                            subTypeName = "UF_mach_rough_to_depth_subtype";
                            break;
                        case 260:
                            subTypeName = "UF_mach_cavity_milling_subtype";
                            break;
                        case 310:
                            subTypeName = "UF_mach_lathe_rough_subtype";
                            break;
                        case 320:
                            subTypeName = "UF_mach_lathe_finish_subtype";
                            break;
                        case 330:
                            subTypeName = "UF_mach_lathe_groove_subtype";
                            break;
                        case 340:
                            subTypeName = "UF_mach_lathe_thread_subtype";
                            break;
                        case 350:
                            subTypeName = "UF_mach_drill_subtype";
                            break;
                        case 360:
                            subTypeName = "UF_mach_lathe_face_subtype";
                            break;
                        case 450:
                            subTypeName = "UF_mach_point_to_point_subtype";
                            break;
                        case 460:
                            subTypeName = "UF_mach_seq_curve_mill_subtype";
                            break;
                        case 461:
                            subTypeName = "UF_mach_seq_curve_lathe_subtype";
                            break;
                        case 700:
                            subTypeName = "UF_mach_wedm_subtype";
                            break;
                        case 800:
                            subTypeName = "UF_mach_mill_ud_subtype";
                            break;
                        case 1100:
                            subTypeName = "UF_mach_mill_mc_subtype";
                            break;
                        case 1200:
                            subTypeName = "UF_mach_lathe_mc_subtype";
                            break;
                        case 1300:
                            subTypeName = "UF_mach_wedm_mc_subtype";
                            break;
                        case 1400:
                            subTypeName = "UF_mach_lathe_ud_subtype";
                            break;
                        case 1500:
                            subTypeName = "UF_mach_wedm_ud_subtype";
                            break;
                        case 1600:
                            subTypeName = "UF_mach_mass_edit_subtype";
                            break;
                    }
                    break;
                // The last operation pointer, 108, has no subtype names.
                case NXTypeEnum.UF_last_operation_pointer_type:
                    break;
                // Three subtypes, 0 to 2. 1 is the wedm tool and 2 the tool assembly.
                case NXTypeEnum.UF_machining_tool_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mach_tool_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mach_tool_wedm_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mach_tool_assm_subtype";
                            break;
                    }
                    break;
                // Global data, 110, has no subtype names.
                case NXTypeEnum.UF_machining_global_data_type:
                    break;
                // Subtypes 1 to 7, 9 and 11 to 15 are named, so 0, 8, 10 and anything above 15
                // return empty. Subtype 9 gives the same camgeom name as subtype 9 of the boundary
                // member and boundary types.
                case NXTypeEnum.UF_machining_geom_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_mach_geom_planar_mill_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mach_geom_surf_mill_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_mach_geom_lathe_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_mach_geom_pnt_to_pnt_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mach_geom_seq_curve_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_mach_geom_seq_surf_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mach_geom_face_bnd_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_mach_geom_camgeom_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_mach_geom_cut_level_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_mach_geom_contain_edge_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_mach_geom_feature_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_mach_geom_feature_list_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_mach_geom_text_subtype";
                            break;
                    }
                    break;
                // The null group, 112, has no subtype names.
                case NXTypeEnum.UF_machining_null_grp_type:
                    break;
                // Container subtypes run from 0 to 5, ending with the unknown container.
                case NXTypeEnum.UF_smart_container_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_smart_empty_container_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_smart_face_container_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_smart_wireframe_container_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_smart_body_container_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_smart_mixed_container_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_smart_unknown_container_subtype";
                            break;
                    }
                    break;
                // The named subtypes are 0, 5, 7 and 9, and any value without a name returns
                // empty. The names for 5 and 9 are the same ones the boundary type, 118, returns
                // for its 5 and 9.
                case NXTypeEnum.UF_machining_boundary_member_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mach_geom_boundary_0_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mach_geom_boundary_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mach_geom_face_boundary_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_mach_geom_camgeom_subtype";
                            break;
                        case 6:
                            break;
                        case 8:
                            break;
                    }
                    break;
                // Subtypes 0 to 8 are the trim and pass forms. A single extra code, 700, gives the
                // same name as 700 under the operation and parameter set types.
                case NXTypeEnum.UF_machining_master_operation_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mach_wedm_external_trim_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mach_wedm_internal_trim_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mach_wedm_no_core_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_mach_wedm_open_profile_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_mach_wedm_cutoff_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mach_wedm_rough_pass_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_mach_wedm_backburn_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mach_wedm_finish_trim_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_mach_wedm_ext_finish_trim_subtype";
                            break;
                        // The gap from 9 to 699 returns empty, so (115, 700) gives
                        // UF_mach_wedm_subtype while (115, 9) gives an empty string.
                        case 700:
                            subTypeName = "UF_mach_wedm_subtype";
                            break;
                    }
                    break;
                // Post command subtypes run from 1 to 10 with no gaps.
                case NXTypeEnum.UF_machining_post_command_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_machining_mce_startup_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_machining_mce_endofpath_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_machining_mce_inpath_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_machining_mce_wedm_startup_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_machining_mce_wedm_endofpath_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_machining_mce_wedm_inpath_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_machining_mce_mill_mc_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_machining_mce_lathe_mc_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_machining_mce_wedm_mc_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_machining_mce_number_subtype";
                            break;
                    }
                    break;
                // Subtypes are 10, 20 to 23 and 30, giving a manual move, four ncm forms and a
                // region.
                case NXTypeEnum.UF_machining_suboperation:
                    switch (nxSubtype)
                    {
                        case 10:
                            subTypeName = "UF_mach_manual_move_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mach_subop_ncm_subtype";
                            break;
                        case 21:
                            subTypeName = "UF_mach_subop_ncm_engret_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_mach_subop_ncm_appdep_subtype";
                            break;
                        case 23:
                            subTypeName = "UF_mach_subop_ncm_trav_subtype";
                            break;
                        case 30:
                            subTypeName = "UF_mach_subop_region_subtype";
                            break;
                    }
                    break;
                // Only 5 and 9 are named, with the same names as those codes under the boundary
                // member type.
                case NXTypeEnum.UF_machining_boundary_type:
                    switch (nxSubtype)
                    {
                        case 5:
                            subTypeName = "UF_mach_geom_boundary_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_mach_geom_camgeom_subtype";
                            break;
                    }
                    break;
                // The longest subtype table, grouped in bands: 100 to 104, 150 to 173, 200 to 251
                // with names containing mce, 400 to 421 with names containing mf, 600 to 604, and
                // 700. Gaps between bands, such as 105 to 149 or 252 to 399, return empty.
                case NXTypeEnum.UF_machining_control_event_type:
                    switch (nxSubtype)
                    {
                        case 100:
                            subTypeName = "UF_cevent_motion_subtype";
                            break;
                        case 101:
                            subTypeName = "UF_cevent_end_of_path_subtype";
                            break;
                        case 102:
                            subTypeName = "UF_cevent_start_of_path_subtype";
                            break;
                        case 103:
                            subTypeName = "UF_cevent_start_point_output_subtype";
                            break;
                        case 104:
                            subTypeName = "UF_cevent_mom_post_event_subtype";
                            break;
                        // From 150 to 173 the codes go in threes, plain, with feed and custom
                        // feed, and each three belongs to one shape and axis form: 3x then 5x for
                        // linear, circular, helical and nurbs in turn. Example: 157 is 3x circular
                        // with feed, because 156 starts the 3x circular three.
                        case 150:
                            subTypeName = "UF_cevent_3x_linear_subtype";
                            break;
                        case 151:
                            subTypeName = "UF_cevent_3x_linear_with_feed_subtype";
                            break;
                        case 152:
                            subTypeName = "UF_cevent_3x_linear_cust_feed_subtype";
                            break;
                        case 153:
                            subTypeName = "UF_cevent_5x_linear_subtype";
                            break;
                        case 154:
                            subTypeName = "UF_cevent_5x_linear_with_feed_subtype";
                            break;
                        case 155:
                            subTypeName = "UF_cevent_5x_linear_cust_feed_subtype";
                            break;
                        case 156:
                            subTypeName = "UF_cevent_3x_circular_subtype";
                            break;
                        case 157:
                            subTypeName = "UF_cevent_3x_circular_with_feed_subtype";
                            break;
                        case 158:
                            subTypeName = "UF_cevent_3x_circular_cust_feed_subtype";
                            break;
                        case 159:
                            subTypeName = "UF_cevent_5x_circular_subtype";
                            break;
                        case 160:
                            subTypeName = "UF_cevent_5x_circular_with_feed_subtype";
                            break;
                        case 161:
                            subTypeName = "UF_cevent_5x_circular_cust_feed_subtype";
                            break;
                        case 162:
                            subTypeName = "UF_cevent_3x_helical_subtype";
                            break;
                        case 163:
                            subTypeName = "UF_cevent_3x_helical_with_feed_subtype";
                            break;
                        case 164:
                            subTypeName = "UF_cevent_3x_helical_cust_feed_subtype";
                            break;
                        case 165:
                            subTypeName = "UF_cevent_5x_helical_subtype";
                            break;
                        case 166:
                            subTypeName = "UF_cevent_5x_helical_with_feed_subtype";
                            break;
                        case 167:
                            subTypeName = "UF_cevent_5x_helical_cust_feed_subtype";
                            break;
                        case 168:
                            subTypeName = "UF_cevent_3x_nurbs_subtype";
                            break;
                        case 169:
                            subTypeName = "UF_cevent_3x_nurbs_with_feed_subtype";
                            break;
                        case 170:
                            subTypeName = "UF_cevent_3x_nurbs_cust_feed_subtype";
                            break;
                        case 171:
                            subTypeName = "UF_cevent_5x_nurbs_subtype";
                            break;
                        case 172:
                            subTypeName = "UF_cevent_5x_nurbs_with_feed_subtype";
                            break;
                        case 173:
                            subTypeName = "UF_cevent_5x_nurbs_cust_feed_subtype";
                            break;
                        // The mce band is dense from 200 to 251. Example: (119, 219) gives
                        // UF_cevent_mce_dwell_subtype.
                        case 200:
                            subTypeName = "UF_cevent_mce_fromPoint_subtype";
                            break;
                        case 201:
                            subTypeName = "UF_cevent_mce_startPoint_subtype";
                            break;
                        case 202:
                            subTypeName = "UF_cevent_mce_startEngage_subtype";
                            break;
                        case 203:
                            subTypeName = "UF_cevent_mce_returnPoint_subtype";
                            break;
                        case 204:
                            subTypeName = "UF_cevent_mce_gohomePoint_subtype";
                            break;
                        case 205:
                            subTypeName = "UF_cevent_mce_toolChange_subtype";
                            break;
                        case 206:
                            subTypeName = "UF_cevent_mce_origin_subtype";
                            break;
                        case 207:
                            subTypeName = "UF_cevent_mce_seqno_subtype";
                            break;
                        case 208:
                            subTypeName = "UF_cevent_mce_setModes_subtype";
                            break;
                        case 209:
                            subTypeName = "UF_cevent_mce_selectHead_subtype";
                            break;
                        case 210:
                            subTypeName = "UF_cevent_mce_cutcom_subtype";
                            break;
                        case 211:
                            subTypeName = "UF_cevent_mce_spindleOn_subtype";
                            break;
                        case 212:
                            subTypeName = "UF_cevent_mce_spindleOff_subtype";
                            break;
                        case 213:
                            subTypeName = "UF_cevent_mce_coolantOn_subtype";
                            break;
                        case 214:
                            subTypeName = "UF_cevent_mce_coolantOff_subtype";
                            break;
                        case 215:
                            subTypeName = "UF_cevent_mce_optStop_subtype";
                            break;
                        case 216:
                            subTypeName = "UF_cevent_mce_stop_subtype";
                            break;
                        case 217:
                            subTypeName = "UF_cevent_mce_optSkipOn_subtype";
                            break;
                        case 218:
                            subTypeName = "UF_cevent_mce_optSkipOff_subtype";
                            break;
                        case 219:
                            subTypeName = "UF_cevent_mce_dwell_subtype";
                            break;
                        case 220:
                            subTypeName = "UF_cevent_mce_cycle_subtype";
                            break;
                        case 221:
                            subTypeName = "UF_cevent_mce_auxfun_subtype";
                            break;
                        case 222:
                            subTypeName = "UF_cevent_mce_prefun_subtype";
                            break;
                        case 223:
                            subTypeName = "UF_cevent_mce_clamp_subtype";
                            break;
                        case 224:
                            subTypeName = "UF_cevent_mce_toolLengthComp_subtype";
                            break;
                        case 225:
                            subTypeName = "UF_cevent_mce_rotate_subtype";
                            break;
                        case 226:
                            subTypeName = "UF_cevent_mce_toolPreselect_subtype";
                            break;
                        case 227:
                            subTypeName = "UF_cevent_mce_userDefined_subtype";
                            break;
                        case 228:
                            subTypeName = "UF_cevent_mce_pprint_subtype";
                            break;
                        case 229:
                            subTypeName = "UF_cevent_mce_opMessage_subtype";
                            break;
                        case 230:
                            subTypeName = "UF_cevent_mce_goto_subtype";
                            break;
                        case 231:
                            subTypeName = "UF_cevent_mce_threadWire_subtype";
                            break;
                        case 232:
                            subTypeName = "UF_cevent_mce_cutWire_subtype";
                            break;
                        case 233:
                            subTypeName = "UF_cevent_mce_flush_subtype";
                            break;
                        case 234:
                            subTypeName = "UF_cevent_mce_flushTank_subtype";
                            break;
                        case 235:
                            subTypeName = "UF_cevent_mce_power_subtype";
                            break;
                        case 236:
                            subTypeName = "UF_cevent_mce_wireGuides_subtype";
                            break;
                        case 237:
                            subTypeName = "UF_cevent_mce_wireAngle_subtype";
                            break;
                        case 238:
                            subTypeName = "UF_cevent_mce_fedrat_subtype";
                            break;
                        case 239:
                            subTypeName = "UF_cevent_mce_wireCutcom_subtype";
                            break;
                        case 240:
                            subTypeName = "UF_cevent_mce_latheThread_subtype";
                            break;
                        case 241:
                            subTypeName = "UF_cevent_mce_goDelta_subtype";
                            break;
                        case 242:
                            subTypeName = "UF_cevent_mce_from_subtype";
                            break;
                        case 243:
                            subTypeName = "UF_cevent_mce_goHome_subtype";
                            break;
                        case 244:
                            subTypeName = "UF_cevent_ude_subtype";
                            break;
                        case 245:
                            subTypeName = "UF_cevent_ud_path_subtype";
                            break;
                        case 246:
                            subTypeName = "UF_cevent_start_of_pass_subtype";
                            break;
                        case 247:
                            subTypeName = "UF_cevent_end_of_pass_subtype";
                            break;
                        case 248:
                            subTypeName = "UF_cevent_mce_smoothLeadIn_subtype";
                            break;
                        case 249:
                            subTypeName = "UF_cevent_mce_smoothLeadOut_subtype";
                            break;
                        case 250:
                            subTypeName = "UF_cevent_mce_spindleReverse_subtype";
                            break;
                        case 251:
                            subTypeName = "UF_cevent_mce_trackingPointChange_subtype";
                            break;
                        // The mf band runs from 400 to 421 but skips 412, so (119, 412) returns
                        // empty.
                        case 400:
                            subTypeName = "UF_cevent_mf_message_subtype";
                            break;
                        case 401:
                            subTypeName = "UF_cevent_mf_close_debug_files_subtype";
                            break;
                        case 402:
                            subTypeName = "UF_cevent_mf_dump_buffers_subtype";
                            break;
                        case 403:
                            subTypeName = "UF_cevent_mf_change_status_subtype";
                            break;
                        case 404:
                            subTypeName = "UF_cevent_mf_last_clsf_event_subtype";
                            break;
                        case 405:
                            subTypeName = "UF_cevent_mf_start_of_fillet_subtype";
                            break;
                        case 406:
                            subTypeName = "UF_cevent_mf_output_gohome_subtype";
                            break;
                        case 407:
                            subTypeName = "UF_cevent_mf_highlight_subtype";
                            break;
                        case 408:
                            subTypeName = "UF_cevent_mf_fillet_params_subtype";
                            break;
                        case 409:
                            subTypeName = "UF_cevent_mf_operation_name_subtype";
                            break;
                        case 410:
                            subTypeName = "UF_cevent_mf_tldata_subtype";
                            break;
                        case 411:
                            subTypeName = "UF_cevent_mf_msys_subtype";
                            break;
                        case 413:
                            subTypeName = "UF_cevent_mf_list_deletion_subtype";
                            break;
                        case 414:
                            subTypeName = "UF_cevent_mf_local_return_start_subtype";
                            break;
                        case 415:
                            subTypeName = "UF_cevent_mf_local_return_end_subtype";
                            break;
                        case 416:
                            subTypeName = "UF_cevent_mf_display_font_subtype";
                            break;
                        case 417:
                            subTypeName = "UF_cevent_mf_slowdown_params_subtype";
                            break;
                        case 418:
                            subTypeName = "UF_cevent_mf_cut_level_plane_subtype";
                            break;
                        case 419:
                            subTypeName = "UF_cevent_mf_counter_value_subtype";
                            break;
                        case 420:
                            subTypeName = "UF_cevent_mf_gouge_subtype";
                            break;
                        case 421:
                            subTypeName = "UF_cevent_mf_unpropagable_event_subtype";
                            break;
                        // A short band of five codes, 600 to 604, then a lone 700.
                        case 600:
                            subTypeName = "UF_cevent_scud_updown_cut_subtype";
                            break;
                        case 601:
                            subTypeName = "UF_cevent_set_marker_subtype";
                            break;
                        case 602:
                            subTypeName = "UF_cevent_manual_pattern_action_subtype";
                            break;
                        case 603:
                            subTypeName = "UF_cevent_udc_subtype";
                            break;
                        case 604:
                            subTypeName = "UF_cevent_udc_off_subtype";
                            break;
                        // The last control event code. Its name begins with UF_mach rather than
                        // UF_cevent.
                        case 700:
                            subTypeName = "UF_mach_sync_event_subtype";
                            break;
                    }
                    break;
                // Five subtypes spaced by 10, from 10 to 50. Values in between, such as 15, return
                // empty.
                case NXTypeEnum.UF_machining_ncm_type:
                    switch (nxSubtype)
                    {
                        case 10:
                            subTypeName = "UF_mach_ncm_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mach_ncm_point_subtype";
                            break;
                        case 30:
                            subTypeName = "UF_mach_ncm_engret_subtype";
                            break;
                        case 40:
                            subTypeName = "UF_mach_ncm_transfer_subtype";
                            break;
                        case 50:
                            subTypeName = "UF_mach_ncm_clgeom_subtype";
                            break;
                    }
                    break;
                // Task subtypes are 160 to 162 only.
                case NXTypeEnum.UF_machining_task_type:
                    switch (nxSubtype)
                    {
                        case 160:
                            subTypeName = "UF_mach_order_task_subtype";
                            break;
                        case 161:
                            subTypeName = "UF_mach_clsf_task_subtype";
                            break;
                        case 162:
                            subTypeName = "UF_mach_optim_task_subtype";
                            break;
                    }
                    break;
                // Setups, feedrates and displays, 122 to 124, have no subtype names.
                case NXTypeEnum.UF_machining_setup_type:
                    break;
                case NXTypeEnum.UF_machining_feedrate_type:
                    break;
                case NXTypeEnum.UF_machining_display_type:
                    break;
                // 0 to 8 name the dp forms and 10 to 20 the dpm forms; 9 returns empty. Several
                // dpm names repeat a dp name at the code plus 10, for example 2 and 12 curve, 4
                // and 14 boundary, and 5 and 15 tool path.
                case NXTypeEnum.UF_machining_dp_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mach_dp_none_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mach_dp_point_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mach_dp_curve_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_mach_dp_surface_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_mach_dp_boundary_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_mach_dp_tool_path_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_mach_dp_radial_curve_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_mach_dp_spiral_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_mach_dp_ud_subtype";
                            break;
                        // The dpm run starts here. It reaches 20, two further than the dp run,
                        // with the motions and contour forms.
                        case 10:
                            subTypeName = "UF_mach_dpm_none_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_mach_dpm_amill_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_mach_dpm_curve_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_mach_dpm_interpolated_tool_path_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_mach_dpm_boundary_subtype";
                            break;
                        case 15:
                            subTypeName = "UF_mach_dpm_tool_path_subtype";
                            break;
                        case 16:
                            subTypeName = "UF_mach_dpm_radial_curve_subtype";
                            break;
                        case 17:
                            subTypeName = "UF_mach_dpm_spiral_subtype";
                            break;
                        case 18:
                            subTypeName = "UF_mach_dpm_ud_subtype";
                            break;
                        case 19:
                            subTypeName = "UF_mach_dpm_motions_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mach_dpm_contour_subtype";
                            break;
                    }
                    break;
                // Path indexes and tldsp, 126 and 127, have no subtype names.
                case NXTypeEnum.UF_machining_pathindex_type:
                    break;
                case NXTypeEnum.UF_machining_tldsp_type:
                    break;
                // Subtypes are 0, 10 to 40 in steps of 10, 100 and 110.
                case NXTypeEnum.UF_machining_mthd_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mach_mthd_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_mach_mill_mthd_subtype";
                            break;
                        case 20:
                            subTypeName = "UF_mach_lathe_mthd_subtype";
                            break;
                        case 30:
                            subTypeName = "UF_mach_drill_mthd_subtype";
                            break;
                        case 40:
                            subTypeName = "UF_mach_wedm_mthd_subtype";
                            break;
                        case 100:
                            subTypeName = "UF_mach_turn_mthd_subtype";
                            break;
                        case 110:
                            subTypeName = "UF_mach_hole_mthd_subtype";
                            break;
                    }
                    break;
                // Clips and render sets, 129 and 130, name no subtypes.
                case NXTypeEnum.UF_machining_clip_type:
                    break;
                case NXTypeEnum.UF_render_set_type:
                    break;
                // The same three numbers and forms as the gfem local coordinate system: 1 rect, 2
                // cyl, 3 spher.
                case NXTypeEnum.UF_sketch_tol_csys_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_sketch_tol_csys_rect_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sketch_tol_csys_cyl_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sketch_tol_csys_spher_subtype";
                            break;
                    }
                    break;
                // Sketch_tol features and matings, 132 and 133, have no subtype names.
                case NXTypeEnum.UF_sketch_tol_feature_type:
                    break;
                case NXTypeEnum.UF_sketch_tol_mating_type:
                    break;
                // Sketch subtypes are 0 to 2. The first two names contain the tokens v9 and v13.
                case NXTypeEnum.UF_sketch_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_v9_sketch_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_v13_sketch_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_extracted_sketch_subtype";
                            break;
                    }
                    break;
                // Only 13 and 14 are named. These are the same numbers the dimension table uses
                // for its horizontal and vertical ordinate subtypes.
                case NXTypeEnum.UF_ordinate_margin_type:
                    switch (nxSubtype)
                    {
                        case 13:
                            subTypeName = "UF_ord_margin_horizontal_subtype";
                            break;
                        case 14:
                            subTypeName = "UF_ord_margin_vertical_subtype";
                            break;
                    }
                    break;
                // Physical materials, libraries and faceted model data, 136 to 138, have no
                // subtype names.
                case NXTypeEnum.UF_phys_material_type:
                    break;
                case NXTypeEnum.UF_ug_libraries_type:
                    break;
                case NXTypeEnum.UF_faceted_model_data_type:
                    break;
                // Six faceted model subtypes, 0 to 5, with no gaps.
                case NXTypeEnum.UF_faceted_model_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_faceted_model_normal_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_faceted_model_cloud_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_faceted_model_promoted_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_faceted_model_jt_body_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_faceted_model_face_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_faceted_model_edge_subtype";
                            break;
                    }
                    break;
                // Flanges name 0 and 1.
                case NXTypeEnum.UF_flange_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_flange_0_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_flange_1_subtype";
                            break;
                    }
                    break;
                // Bends name 0 and 2. Subtype 1 returns empty.
                case NXTypeEnum.UF_bend_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_bend_0_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_bend_2_subtype";
                            break;
                    }
                    break;
                // Flat patterns name 0 and the user form, 1.
                case NXTypeEnum.UF_flat_pattern_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_flat_pattern_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_flat_pattern_user_subtype";
                            break;
                    }
                    break;
                // Sheet metal, 143, has no subtype names.
                case NXTypeEnum.UF_sheet_metal_type:
                    break;
                // Tables name 0 and 1.
                case NXTypeEnum.UF_table_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_table_smd_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_table_fam_subtype";
                            break;
                    }
                    break;
                // Four subtypes, 0 to 3. Subtype 3 gives UF_mdm_contact_subtype; the separate
                // contact type, 176, names its own subtype 0.
                case NXTypeEnum.UF_mdm_genforce_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_mdm_bush_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mdm_vforce_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_mdm_vtorque_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_mdm_contact_subtype";
                            break;
                    }
                    break;
                // Subtypes 0 and 2 to 6 are named. 1 returns empty.
                case NXTypeEnum.UF_sfem_composite_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sfem_composite_body_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_composite_face_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfem_composite_edge_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sfem_composite_vertex_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_sfem_composite_subface_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_sfem_composite_subedge_subtype";
                            break;
                    }
                    break;
                // The cut method type, 147, has no subtype names.
                case NXTypeEnum.UF_cam_cut_method_type:
                    break;
                // Dimension sets name the chain form, 0, and the baseline form, 1.
                case NXTypeEnum.UF_dimension_set_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_dim_chain_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_dim_baseline_subtype";
                            break;
                    }
                    break;
                // Display objects, 149, through draft callouts, 154, have no subtype names. Each
                // of these six cases returns empty.
                case NXTypeEnum.UF_display_object_type:
                    break;
                case NXTypeEnum.UF_mdm_curve_curve_contact_type:
                    break;
                case NXTypeEnum.UF_prefix1_type:
                    break;
                case NXTypeEnum.UF_symbol_master_type:
                    break;
                case NXTypeEnum.UF_logic_part_master_type:
                    break;
                case NXTypeEnum.UF_draft_callout_type:
                    break;
                // Eight subtypes, 0 to 7. Subtype 7 gives a pmi name rather than one beginning
                // UF_smsp.
                case NXTypeEnum.UF_smsp_product_definition_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_smsp_product_definition_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_smsp_product_definition_geom_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_smsp_group_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_smsp_root_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_smsp_product_attribute_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_smsp_product_value_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_smsp_business_modifier_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_pmi_associated_objects_group_subtype";
                            break;
                    }
                    break;
                // Symbols and logic parts, 156 and 157, name no subtypes.
                case NXTypeEnum.UF_symbol_type:
                    break;
                case NXTypeEnum.UF_logic_part_type:
                    break;
                // Three subtypes, 0 to 2. Two of them are attribute instance names.
                case NXTypeEnum.UF_smart_model_instance_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_combined_attribute_instance_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_user_defined_attribute_instance_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_smart_model_instance_mark_subtype";
                            break;
                    }
                    break;
                // Single, 0, and composite, 1.
                case NXTypeEnum.UF_datum_reference_frame_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_single_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_composite_subtype";
                            break;
                    }
                    break;
                // Constraint subtypes are 0 to 2.
                case NXTypeEnum.UF_constraint_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_constraint_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_component_constraint_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_displayed_constraint_subtype";
                            break;
                    }
                    break;
                // Connection1, node and net list types, 161 to 163, have no subtype names.
                case NXTypeEnum.UF_connection1_type:
                    break;
                case NXTypeEnum.UF_node_type:
                    break;
                case NXTypeEnum.UF_report_net_list_type:
                    break;
                // Tracelines name 1 and 2 only.
                case NXTypeEnum.UF_traceline_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_traceline_automatic_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_traceline_curves_subtype";
                            break;
                    }
                    break;
                // Three groups of related tables, each with its own tens digit: 0 to 3 tabular
                // notes, 11 to 13 parts lists and 21 to 23 spline gear tables. The parametric text
                // type below names cells with 2, 12 and 22, one in each group.
                case NXTypeEnum.UF_tabular_note_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_tabular_note_section_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_tabular_note_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_tabular_note_row_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_tabular_note_column_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_parts_list_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_parts_list_row_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_parts_list_column_subtype";
                            break;
                        case 21:
                            subTypeName = "UF_spline_gear_table_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_spline_gear_row_subtype";
                            break;
                        case 23:
                            subTypeName = "UF_spline_gear_column_subtype";
                            break;
                    }
                    break;
                // The material type at 166 has no subtype names.
                case NXTypeEnum.UF_cam_material_type:
                    break;
                // Four subtypes, 1 to 4. Subtype 4 gives a name beginning UF_fmbd.
                case NXTypeEnum.UF_rlist_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_rlist_list_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_rlist_format_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_rlist_filter_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_fmbd_annotation_subtype";
                            break;
                    }
                    break;
                // Nine route subtypes from 1 to 9. 0 returns empty.
                case NXTypeEnum.UF_route_route_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_route_wire_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_route_harness_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_route_path_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_route_path_fmbd_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_route_path_offset_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_route_built_in_path_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_route_cable_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_route_jumper_wire_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_route_segment_set_subtype";
                            break;
                    }
                    break;
                // Six analysis subtypes from 0 to 5.
                case NXTypeEnum.UF_analysis_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_dynamic_deviation_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_surface_section_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_multi_section_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_highlight_lines_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_surf_deviation_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_gap_flushness_subtype";
                            break;
                    }
                    break;
                // Only subtype 0 is named for reports.
                case NXTypeEnum.UF_report_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_report_scenario_subtype";
                    break;
                // The cam, cam body and cam follower types, together with mfgftr and the cross
                // section type, 171 to 175, have no subtype names.
                case NXTypeEnum.UF_cam_type:
                    break;
                case NXTypeEnum.UF_cam_body_type:
                    break;
                case NXTypeEnum.UF_cam_follower_type:
                    break;
                case NXTypeEnum.UF_machining_mfgftr_type:
                    break;
                case NXTypeEnum.UF_cam_solid_cross_section:
                    break;
                // Only 0 is named. UF_mdm_contact_subtype, under the genforce type, is a separate
                // name.
                case NXTypeEnum.UF_mdm_contact_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_mdm_3d_contact_subtype";
                    break;
                // Drafting images, 177, have no subtype names.
                case NXTypeEnum.UF_drafting_image_type:
                    break;
                // Tracking point subtypes are 0 to 4.
                case NXTypeEnum.UF_tracking_point_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_cutter_tracking_point_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_mill_tracking_point_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_turn_tracking_point_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_standard_tracking_point_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_probe_tracking_point_subtype";
                            break;
                    }
                    break;
                // Tool holders, materials, textures and light sources, 179 to 182, name no
                // subtypes.
                case NXTypeEnum.UF_tool_holder_type:
                    break;
                case NXTypeEnum.UF_material_type:
                    break;
                case NXTypeEnum.UF_texture_type:
                    break;
                case NXTypeEnum.UF_light_source_type:
                    break;
                // Four curve group subtypes, 0 to 3.
                case NXTypeEnum.UF_curve_group_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_dropped_edge_group_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_simplified_group_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_invis_solid_record_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_dropped_curve_group_subtype";
                            break;
                    }
                    break;
                // Face sets, trajectories, sheet groups and cs2 rigid sets, 184 to 187, have no
                // subtype names.
                case NXTypeEnum.UF_general_face_set_type:
                    break;
                case NXTypeEnum.UF_anim_traj_type:
                    break;
                case NXTypeEnum.UF_sheet_group_type:
                    break;
                case NXTypeEnum.UF_cs2_rigid_set_type:
                    break;
                // Design rule subtypes are 0 to 3.
                case NXTypeEnum.UF_design_rule_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_design_rule_rule_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_design_rule_violation_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_design_rule_override_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_design_rule_function_subtype";
                            break;
                    }
                    break;
                // A long run of types, 189 to 198, has no subtype names: all ten cases up to the
                // solid section type return empty.
                case NXTypeEnum.UF_thd_symbolic_data_type:
                    break;
                case NXTypeEnum.UF_foreign_surf_type:
                    break;
                case NXTypeEnum.UF_user_defined_object_type:
                    break;
                case NXTypeEnum.UF_generic_ent_int_sub_ent_type:
                    break;
                case NXTypeEnum.UF_generic_ent_real_sub_ent_type:
                    break;
                case NXTypeEnum.UF_symbol_font_type:
                    break;
                // Datum points, axes and planes are part of that run. Their type names are still
                // available through GetTypeName.
                case NXTypeEnum.UF_dataum_point_type:
                    break;
                case NXTypeEnum.UF_datum_axis_type:
                    break;
                case NXTypeEnum.UF_datum_plane_type:
                    break;
                case NXTypeEnum.UF_solid_section_type:
                    break;
                // Only subtype 1 is named, even though the returned name contains 0. Subtype 0
                // returns empty.
                case NXTypeEnum.UF_section_edge_type:
                    if (nxSubtype == 1) 
                        subTypeName = "UF_section_edge_0_subtype";
                    break;
                // Section segment subtypes are 1 to 3.
                case NXTypeEnum.UF_section_segment_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_arrow_segment_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_cut_segment_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_bend_segment_subtype";
                            break;
                    }
                    break;
                // Three silhouette subtypes, 0 to 2.
                case NXTypeEnum.UF_solid_silhouette_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_solid_silhouette_sl_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_solid_silhouette_uvhatch_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_vicurve_subtype";
                            break;
                    }
                    break;
                // Seven section line subtypes, 1 to 7. 0 returns empty.
                case NXTypeEnum.UF_section_line_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_simple_section_line_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_stepped_section_line_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_aligned_section_line_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_half_section_line_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_unfolded_section_line_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_breakline_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_folded_section_line_subtype";
                            break;
                    }
                    break;
                // Solids in view and component sets, 203 and 204, have no subtype names.
                case NXTypeEnum.UF_solid_in_view_type:
                    break;
                case NXTypeEnum.UF_component_set_type:
                    break;
                // Only subtype 0 is named for features.
                case NXTypeEnum.UF_feature_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_feature_subtype";
                    break;
                // Zones name box, 0, and plane, 1.
                case NXTypeEnum.UF_zone_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_zone_box_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_zone_plane_subtype";
                            break;
                    }
                    break;
                // Filters name general, 0, and component, 1.
                case NXTypeEnum.UF_filter_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_general_filter_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_component_filter_subtype";
                            break;
                    }
                    break;
                // Only subtype 0 is named for promotions.
                case NXTypeEnum.UF_promotion_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_promotion_subtype";
                    break;
                // The three types from 209 to 211 and scripts, 212, have no subtype names.
                case NXTypeEnum.UF_mdm_measure_type:
                    break;
                case NXTypeEnum.UF_mdm_trace_type:
                    break;
                case NXTypeEnum.UF_mdm_interference_type:
                    break;
                case NXTypeEnum.UF_script_type:
                    break;
                // Two spreadsheet subtypes, 0 and 1.
                case NXTypeEnum.UF_spreadsheet_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_spreadsheet_xess_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_spreadsheet_excel_subtype";
                            break;
                    }
                    break;
                // References, scalars, offsets and directions, 214 to 217, name no subtypes.
                case NXTypeEnum.UF_reference_type:
                    break;
                case NXTypeEnum.UF_scalar_type:
                    break;
                case NXTypeEnum.UF_offset_type:
                    break;
                case NXTypeEnum.UF_direction_type:
                    break;
                // Cell subtypes are 2, 12 and 22, one in each group of the tabular note table.
                case NXTypeEnum.UF_parametric_text_type:
                    switch (nxSubtype)
                    {
                        case 2:
                            subTypeName = "UF_tabular_note_cell_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_parts_list_cell_subtype";
                            break;
                        case 22:
                            subTypeName = "UF_spline_gear_cell_subtype";
                            break;
                    }
                    break;
                // xform and the route control point, port, segment and connection types, 219 to
                // 223, have no subtype names.
                case NXTypeEnum.UF_xform_type:
                    break;
                case NXTypeEnum.UF_route_control_point_type:
                    break;
                case NXTypeEnum.UF_route_port_type:
                    break;
                case NXTypeEnum.UF_route_segment_type:
                    break;
                case NXTypeEnum.UF_route_connection_type:
                    break;
                // Route stock subtypes are 0 to 2.
                case NXTypeEnum.UF_route_stock_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_route_stock_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_route_overstock_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_route_filler_subtype";
                            break;
                    }
                    break;
                // The anchor, cross section and stock data types, 225 to 227, name no subtypes.
                case NXTypeEnum.UF_route_part_anchor_type:
                    break;
                case NXTypeEnum.UF_route_cross_section_type:
                    break;
                case NXTypeEnum.UF_route_stock_data_type:
                    break;
                // Five corner subtypes, 0 to 4.
                case NXTypeEnum.UF_route_corner_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_route_bend_corner_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_route_miter_corner_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_route_cope_corner_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_route_disc_corner_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_route_sbend_corner_subtype";
                            break;
                    }
                    break;
                // Route part types, 229, have no subtype names.
                case NXTypeEnum.UF_route_part_type_type:
                    break;
                // Family subtypes are 0 and 1.
                case NXTypeEnum.UF_fam_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_fam_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_fam_part_subtype";
                            break;
                    }
                    break;
                // Twelve fam attribute subtypes, 1 to 12, with no gaps. 0 returns empty.
                case NXTypeEnum.UF_fam_attr_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_fam_attr_text_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_fam_attr_numeric_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_fam_attr_integer_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_fam_attr_double_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_fam_attr_string_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_fam_attr_part_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_fam_attr_name_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_fam_attr_instance_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_fam_attr_exp_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_fam_attr_mirror_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_fam_attr_density_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_fam_attr_feature_subtype";
                            break;
                    }
                    break;
                // Three mesh subtypes, 0 to 2.
                case NXTypeEnum.UF_sfem_mesh_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sfem_generic_mesh_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sfem_trans_mesh_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_mesh_nodes_subtype";
                            break;
                    }
                    break;
                // Five mesh recipe subtypes, 0 to 4.
                case NXTypeEnum.UF_sfem_mesh_recipe_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sfem_generic_mesh_recipe_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sfem_weld_mesh_recipe_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_connection_mesh_recipe_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfem_conn_weld_mesh_recipe_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sfem_2d_contact_mesh_recipe_subtype";
                            break;
                    }
                    break;
                // Facesets, 234, name no subtypes.
                case NXTypeEnum.UF_faceset_type:
                    break;
                // Eight mesh geometry subtypes, 0 to 7. The last three are the comp forms of body,
                // face and edge.
                case NXTypeEnum.UF_sfem_mesh_geometry_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sfem_mesh_geometry_body_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sfem_mesh_geometry_face_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_mesh_geometry_edge_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfem_mesh_geometry_curve_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sfem_mesh_geometry_point_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_sfem_mesh_geometry_comp_body_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_sfem_mesh_geometry_comp_face_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_sfem_mesh_geometry_comp_edge_subtype";
                            break;
                    }
                    break;
                // Feature caches and sfem loads, 236 and 237, have no subtype names.
                case NXTypeEnum.UF_feature_cache_type:
                    break;
                case NXTypeEnum.UF_sfem_load_type:
                    break;
                // Only subtype 1 is named. 0 returns empty.
                case NXTypeEnum.UF_response_simulation_type:
                    if (nxSubtype == 1) 
                        subTypeName = "UF_ra_sensor_subtype";
                    break;
                // Property subtypes run from 1 to 4.
                case NXTypeEnum.UF_sfem_property_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_sfem_generic_property_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfem_mat_property_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfem_sect_property_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sfem_property_proxy_subtype";
                            break;
                    }
                    break;
                // Property names, axes and cs2 vertices, 240 to 242, have no subtype names.
                case NXTypeEnum.UF_sfem_property_name_type:
                    break;
                case NXTypeEnum.UF_axis_type:
                    break;
                case NXTypeEnum.UF_cs2_vertex_type:
                    break;
                // Nine cs2 constraint subtypes, 0 to 8.
                case NXTypeEnum.UF_cs2_constraint_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_cs2_simple_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_cs2_dim_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_cs2_helped_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_cs2_dim_helped_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_cs2_string_constraint_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_cs2_trim_constraint_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_cs2_offset_constraint_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_cs2_equation_constraint_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_cs2_pgm_offset_constraint_subtype";
                            break;
                    }
                    break;
                // Temporary, 0, and permanent, 1.
                case NXTypeEnum.UF_cs2_constraint_system_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_cs2_temporary_cs_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_cs2_permanent_cs_subtype";
                            break;
                    }
                    break;
                // Attribute categories, 245, name no subtypes.
                case NXTypeEnum.UF_attribute_category_type:
                    break;
                // Nine attribute subtypes, 1 to 9, ending with the null attribute. 0 returns
                // empty.
                case NXTypeEnum.UF_attribute_type:
                    switch (nxSubtype)
                    {
                        case 1:
                            subTypeName = "UF_string_attribute_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_integer_attribute_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_scalar_attribute_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_length_attribute_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_area_attribute_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_volume_attribute_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_date_attribute_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_reference_attribute_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_null_attribute_subtype";
                            break;
                    }
                    break;
                // Note subtypes are 0 to 2.
                case NXTypeEnum.UF_note_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_general_note_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_appended_text_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_limit_or_fit_subtype";
                            break;
                    }
                    break;
                // Twelve subtypes, 0 to 11, with no gaps.
                case NXTypeEnum.UF_tol_feature_instance_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_feature_instance_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_datum_identifier_instance_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_datum_point_instance_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_datum_line_instance_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_datum_area_instance_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_rectangular_area_instance_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_circular_area_instance_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_cylindrical_area_instance_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_directed_datum_ident_instance_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_user_defined_area_instance_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_complex_feature_instance_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_table_instance_subtype";
                            break;
                    }
                    break;
                // Engineering text, 249, has no subtype names.
                case NXTypeEnum.UF_engineering_text_type:
                    break;
                // Three filter subtypes, 0 to 2.
                case NXTypeEnum.UF_pmi_filter_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_pmi_filter_all_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_pmi_filter_by_type_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_pmi_filter_by_view_subtype";
                            break;
                    }
                    break;
                // Five tolerance feature subtypes, 0 to 4.
                case NXTypeEnum.UF_tolerance_feature_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_tolerance_model_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_tolerance_feature_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_complex_tolerance_feature_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_complex_tolerance_subfeature_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_datum_object_subtype";
                            break;
                    }
                    break;
                // Leaders, 252, have no subtype names.
                case NXTypeEnum.UF_leader_type:
                    break;
                // Only subtype 0 is named for engineering symbols.
                case NXTypeEnum.UF_engineering_symbol_type:
                    if (nxSubtype == 0) 
                        subTypeName = "UF_symbol_instance_subtype";
                    break;
                // Fourteen subtypes from 0 to 13, with no gaps. Example: (254, 12) gives
                // UF_circular_runout_subtype.
                case NXTypeEnum.UF_feature_control_frame_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_straightness_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_flatness_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_circular_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_cylindrical_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_line_profile_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_surface_profile_subtype";
                            break;
                        case 6:
                            subTypeName = "UF_angular_subtype";
                            break;
                        case 7:
                            subTypeName = "UF_perpendicular_subtype";
                            break;
                        case 8:
                            subTypeName = "UF_parallel_subtype";
                            break;
                        case 9:
                            subTypeName = "UF_position_subtype";
                            break;
                        case 10:
                            subTypeName = "UF_concentric_subtype";
                            break;
                        case 11:
                            subTypeName = "UF_symmetric_subtype";
                            break;
                        case 12:
                            subTypeName = "UF_circular_runout_subtype";
                            break;
                        case 13:
                            subTypeName = "UF_total_runout_subtype";
                            break;
                    }
                    break;
                // The last type, 255, names six subtypes from 0 to 5.
                case NXTypeEnum.UF_sfpp_post_type:
                    switch (nxSubtype)
                    {
                        case 0:
                            subTypeName = "UF_sfpp_post_display_subtype";
                            break;
                        case 1:
                            subTypeName = "UF_sfpp_post_def_fringe_subtype";
                            break;
                        case 2:
                            subTypeName = "UF_sfpp_post_def_face_subtype";
                            break;
                        case 3:
                            subTypeName = "UF_sfpp_post_def_edge_subtype";
                            break;
                        case 4:
                            subTypeName = "UF_sfpp_post_undef_face_subtype";
                            break;
                        case 5:
                            subTypeName = "UF_sfpp_post_undef_edge_subtype";
                            break;
                    }
                    break;
                // Reached by type codes that match no case label, which includes every value
                // outside 1 to 255. The empty result is kept.
                default:
                    break;
            }
            // Whatever branch ran, the value returned is one of the literal names above or the
            // initial empty string.
            return subTypeName;
        }

        /// <summary>
        /// Returns the enum member name for a type code, such as UF_solid_type for 70. For a value
        /// with no member, Enum.ToString gives the number's decimal digits, so 0 gives "0" and 300
        /// gives "300". This differs from GetSubTypeName, which returns an empty string when
        /// nothing matches.
        /// </summary>
        public static string GetTypeName(int nxType)
        {
            // The cast does not throw. ToString is where unknown codes become their decimal text.
            return ((NXTypeEnum)nxType).ToString();
        }
    }
}
