namespace STEP.Entities {
	using System.Collections.Generic;
	using STEP.Types;

    public class lot_effectivity
    {
        public string id { get; set; }

        public string effectivity_lot_id { get; set; }

        public measure_with_unit effectivity_lot_size { get; set; }

    }

    public class manifold_solid_brep
    {
        public string name { get; set; }

        public closed_shell outer { get; set; }

    }

    public class manifold_surface_shape_representation
    {
        public string name { get; set; }

        public List<representation_item> items { get; set; }

        public representation_context context_of_items { get; set; }

    }

    public class mapped_item
    {
        public string name { get; set; }

        public representation_map mapping_source { get; set; }

        public representation_item mapping_target { get; set; }

    }

    public class mass_measure_with_unit
    {
        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

    }

    public class mass_unit
    {
        public dimensional_exponents dimensions { get; set; }

    }

    public class measure_with_unit
    {
        public measure_with_unit___SUPERTYPE name_ { get; set; }

        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

    }

    public class mechanical_context
    {
        public string name { get; set; }

        public application_context frame_of_reference { get; set; }

        public string discipline_type { get; set; }

    }

    public class named_unit
    {
        public named_unit___SUPERTYPE name_ { get; set; }

        public dimensional_exponents dimensions { get; set; }

    }

    public class next_assembly_usage_occurrence
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

        public string reference_designator { get; set; }

    }

    public class offset_curve_3d
    {
        public string name { get; set; }

        public curve basis_curve { get; set; }

        public double distance { get; set; }

        public bool self_intersect { get; set; }

        public direction ref_direction { get; set; }

    }

    public class offset_surface
    {
        public string name { get; set; }

        public surface basis_surface { get; set; }

        public double distance { get; set; }

        public bool self_intersect { get; set; }

    }

    public class open_shell
    {
        public string name { get; set; }
        public List<face> cfs_faces { get; set; }

    }

    public class ordinal_date
    {
        public int year_component { get; set; }

        public int day_component { get; set; }

    }

    public class organization
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

    }

    public class organization_relationship
    {
        public string name { get; set; }

        public string description { get; set; }

        public organization relating_organization { get; set; }

        public organization related_organization { get; set; }

    }

    public class organizational_address
    {
        public string internal_location { get; set; }

        public string street_number { get; set; }

        public string street { get; set; }

        public string postal_box { get; set; }

        public string town { get; set; }

        public string region { get; set; }

        public string postal_code { get; set; }

        public string country { get; set; }

        public string facsimile_number { get; set; }

        public string telephone_number { get; set; }

        public string electronic_mail_address { get; set; }

        public string telex_number { get; set; }
        public List<organization> organizations { get; set; }

        public string description { get; set; }

    }

    public class organizational_project
    {
        public string name { get; set; }

        public string description { get; set; }
        public List<organization> responsible_organizations { get; set; }

    }

    public class oriented_closed_shell
    {
        public string name { get; set; }
        public List<face> cfs_faces { get; set; }

        public closed_shell closed_shell_element { get; set; }

        public bool orientation { get; set; }

    }

    public class oriented_edge
    {
        public string name { get; set; }

        public vertex edge_start { get; set; }

        public vertex edge_end { get; set; }

        public edge edge_element { get; set; }

        public bool orientation { get; set; }

    }

    public class oriented_face
    {
        public string name { get; set; }
        public List<face_bound> bounds { get; set; }

        public face face_element { get; set; }

        public bool orientation { get; set; }

    }

    public class oriented_open_shell
    {
        public string name { get; set; }
        public List<face> cfs_face { get; set; }

        public open_shell open_shell_element { get; set; }

        public bool orientation { get; set; }

    }

    public class oriented_path
    {
        public string name { get; set; }
        public List<oriented_edge> edge_list { get; set; }

        public path path_element { get; set; }

        public bool orientation { get; set; }

    }

    public class outer_boundary_curve
    {
        public string name { get; set; }
        public List<composite_curve_segment> segments { get; set; }

        public bool self_intersect { get; set; }

    }

    public class parabola
    {
        public string name { get; set; }

        public axis2_placement___SELECT position { get; set; }

        public double focal_dist { get; set; }

    }

    public class parametric_representation_context
    {
        public string context_identifier { get; set; }

        public string context_type { get; set; }

    }

    public class path
    {
        public path___SUPERTYPE name { get; set; }
        public List<oriented_edge> edge_list { get; set; }

    }

    public class pcurve
    {
        public string name { get; set; }

        public surface basis_surface { get; set; }

        public definitional_representation reference_to_curve { get; set; }

    }

    public class person
    {
        public string id { get; set; }

        public string last_name { get; set; }

        public string first_name { get; set; }
        public List<string> middle_names { get; set; }
        public List<string> prefix_titles { get; set; }
        public List<string> suffix_titles { get; set; }

    }

    public class person_and_organization
    {
        public person the_person { get; set; }

        public organization the_organization { get; set; }

    }

    public class person_and_organization_assignment
    {
        public person_and_organization assigned_person_and_organization { get; set; }

        public person_and_organization_role role { get; set; }

    }

    public class person_and_organization_role
    {
        public string name { get; set; }

    }

    public class personal_address
    {
        public string internal_location { get; set; }

        public string street_number { get; set; }

        public string street { get; set; }

        public string postal_box { get; set; }

        public string town { get; set; }

        public string region { get; set; }

        public string postal_code { get; set; }

        public string country { get; set; }

        public string facsimile_number { get; set; }

        public string telephone_number { get; set; }

        public string electronic_mail_address { get; set; }

        public string telex_number { get; set; }
        public List<person> people { get; set; }

        public string description { get; set; }

    }

    public class placement
    {
        public placement___SUPERTYPE name { get; set; }

        public cartesian_point location { get; set; }

    }

    public class plane
    {
        public string name { get; set; }

        public axis2_placement_3d location { get; set; }

    }

    public class plane_angle_measure_with_unit
    {
        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

    }

    public class plane_angle_unit
    {
        public dimensional_exponents dimensions { get; set; }

    }

    public class point
    {
        public point___SUPERTYPE name { get; set; }

    }

    public class point_on_curve
    {
        public string name { get; set; }

        public curve basis_curve { get; set; }

        public double point_parameter { get; set; }

    }

    public class point_on_surface
    {
        public string name { get; set; }

        public surface basis_surface { get; set; }

        public double point_parameter_u { get; set; }

        public double point_parameter_v { get; set; }

    }

    public class point_replica
    {
        public string name { get; set; }

        public point parent_pt { get; set; }

        public cartesian_transformation_operator transformation { get; set; }

    }

    public class poly_loop
    {
        public string name { get; set; }
        public List<cartesian_point> polygon { get; set; }

    }

    public class polyline
    {
        public string name { get; set; }
        public List<cartesian_point> points { get; set; }

    }

    public class product
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }
        public List<product_context> frame_of_reference { get; set; }

    }

    public class product_category
    {
        public string name { get; set; }

        public string description { get; set; }

    }

    public class product_category_relationship
    {
        public string name { get; set; }

        public string description { get; set; }

        public product_category category { get; set; }

        public product_category sub_category { get; set; }

    }

    public class product_concept
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_concept market_context { get; set; }

    }

    public class product_concept_context
    {
        public string name { get; set; }

        public application_context frame_of_reference { get; set; }

        public string market_segment_type { get; set; }

    }

    public class product_context
    {
        public string name { get; set; }

        public application_context frame_of_reference { get; set; }

        public string discipline_type { get; set; }

    }

    public class product_definition
    {
        public string id { get; set; }

        public string description { get; set; }

        public product_definition_formation formation { get; set; }

        public product_definition_context frame_of_reference { get; set; }

    }

    public class product_definition_context
    {
        public string name { get; set; }

        public application_context frame_of_reference { get; set; }

        public string life_cycle_stage { get; set; }

    }

    public class product_definition_effectivity
    {
        public string id { get; set; }

        public product_definition_relationship usage { get; set; }

    }

    public class product_definition_formation
    {
        public string id { get; set; }

        public string description { get; set; }

        public product of_product { get; set; }

    }

    public class product_definition_formation_with_specified_source
    {
        public string id { get; set; }

        public string description { get; set; }

        public product of_product { get; set; }

        public source___ENUM make_or_buy { get; set; }

    }

    public class product_definition_relationship
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

    }

    public class product_definition_shape
    {
        public string name { get; set; }

        public string description { get; set; }

        public characterized_definition___SELECT definition { get; set; }

    }

    public class product_definition_usage
    {
        public string id { get; set; }

        public product_definition_usage___SUPERTYPE name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

    }

    public class product_definition_with_associated_documents
    {
        public string id { get; set; }

        public string description { get; set; }

        public product_definition_formation formation { get; set; }

        public product_definition_context frame_of_reference { get; set; }
        public List<document> documentation_ids { get; set; }

    }

    public class product_related_product_category
    {
        public string name { get; set; }

        public string description { get; set; }
        public List<product> products { get; set; }

    }

    public class promissory_usage_occurrence
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

        public string reference_designator { get; set; }

    }

    public class property_definition
    {
        public string name { get; set; }

        public string description { get; set; }

        public characterized_definition___SELECT definition { get; set; }

    }

    public class property_definition_representation
    {
        public property_definition definition { get; set; }

        public string description { get; set; }

        public representation used_representation { get; set; }

    }

    public class quantified_assembly_component_usage
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

        public string reference_designator { get; set; }

        public measure_with_unit quantity { get; set; }

    }

    public class quasi_uniform_curve
    {
        public string name { get; set; }

        public int degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_curve_form___ENUM curve_form { get; set; }

        public bool closed_curve { get; set; }

        public bool self_intersect { get; set; }

    }

    public class quasi_uniform_surface
    {
        public string name { get; set; }

        public int u_degree { get; set; }

        public int v_degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_surface_form___ENUM surface_form { get; set; }

        public bool u_closed { get; set; }

        public bool v_closed { get; set; }

        public bool self_intersect { get; set; }

    }

    public class rational_b_spline_curve
    {
        public string name { get; set; }

        public int degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_curve_form___ENUM curve_form { get; set; }

        public bool closed_curve { get; set; }

        public bool self_intersect { get; set; }
        public List<double> weights_data { get; set; }

    }

    public class rational_b_spline_surface
    {
        public string name { get; set; }

        public int u_degree { get; set; }

        public int v_degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_surface_form___ENUM surface_form { get; set; }

        public bool u_closed { get; set; }

        public bool v_closed { get; set; }

        public bool self_intersect { get; set; }
        public List<double> weights_data { get; set; }

    }

    public class rectangular_composite_surface
    {
        public string name { get; set; }
        public List<surface_patch> segments { get; set; }

    }

    public class rectangular_trimmed_surface
    {
        public string name { get; set; }

        public surface basis_surface { get; set; }

        public double u1 { get; set; }

        public double u2 { get; set; }

        public double v1 { get; set; }

        public double v2 { get; set; }

        public bool usense { get; set; }

        public bool vsense { get; set; }

    }

    public class reparametrised_composite_curve_segment
    {
        public transition_code___ENUM transition { get; set; }

        public bool same_sense { get; set; }

        public curve parent_curve { get; set; }

        public double param_length { get; set; }

    }

    public class representation
    {
        public string name { get; set; }
        public List<representation_item> items { get; set; }

        public representation_context context_of_items { get; set; }

    }

    public class representation_context
    {
        public string context_identifier { get; set; }

        public string context_type { get; set; }

    }

    public class representation_item
    {
        public string name { get; set; }

    }

    public class representation_map
    {
        public representation_item mapping_origin { get; set; }

        public representation mapped_representation { get; set; }

    }

    public class representation_relationship
    {
        public string name { get; set; }

        public string description { get; set; }

        public representation rep_1 { get; set; }

        public representation rep_2 { get; set; }

    }

    public class representation_relationship_with_transformation
    {
        public string name { get; set; }

        public string description { get; set; }

        public representation rep_1 { get; set; }

        public representation rep_2 { get; set; }

        public transformation___SELECT transformation_operator { get; set; }

    }

    public class seam_curve
    {
        public string name { get; set; }

        public curve curve_3d { get; set; }
        public List<pcurve_or_surface___SELECT> associated_geometry { get; set; }
        public List<preferred_surface_curve_representation___ENUM> master_representation { get; set; }

    }

    public class security_classification
    {
        public string name { get; set; }

        public string purpose { get; set; }

        public security_classification_level security_level { get; set; }

    }

    public class security_classification_assignment
    {
        public security_classification assigned_security_classification { get; set; }

    }

    public class security_classification_level
    {
        public string name { get; set; }

    }

    public class serial_numbered_effectivity
    {
        public string id { get; set; }

        public string effectivity_start_id { get; set; }

        public string effectivity_end_id { get; set; }

    }

    public class shape_aspect
    {
        public string name { get; set; }

        public string description { get; set; }

        public product_definition_shape of_shape { get; set; }

        public bool product_definitional { get; set; }

    }

    public class shape_aspect_relationship
    {
        public string name { get; set; }

        public string description { get; set; }

        public shape_aspect relating_shape_aspect { get; set; }

        public shape_aspect related_shape_aspect { get; set; }

    }

    public class shape_definition_representation
    {
        public property_definition definition { get; set; }

        public representation used_representation { get; set; }

    }

    public class shape_representation
    {
        public string name { get; set; }

        public List<representation_item> items { get; set; }

        public representation_context context_of_items { get; set; }

    }

    public class shape_representation_relationship
    {
        public string name { get; set; }

        public string description { get; set; }

        public representation rep_1 { get; set; }

        public representation rep_2 { get; set; }

    }

    public class shell_based_surface_model
    {
        public string name { get; set; }
        public List<shell___SELECT> sbsm_boundary { get; set; }

    }

    public class shell_based_wireframe_model
    {
        public string name { get; set; }
        public List<shell___SELECT> sbsm_boundary { get; set; }

    }

    public class shell_based_wireframe_shape_representation
    {
        public string name { get; set; }

        public List<representation_item> items { get; set; }

        public representation_context context_of_items { get; set; }

    }

    public class si_unit
    {
        public dimensional_exponents dimensions { get; set; }

        public si_prefix___ENUM prefix { get; set; }

        public si_unit_name___ENUM name { get; set; }

    }

    public class solid_angle_measure_with_unit
    {
        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

    }

    public class solid_angle_unit
    {
        public dimensional_exponents dimensions { get; set; }

    }

    public class solid_model
    {
        public solid_model___SUPERTYPE name { get; set; }

    }

    public class specified_higher_usage_occurrence
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

        public string reference_designator { get; set; }

        public assembly_component_usage upper_usage { get; set; }

        public next_assembly_usage_occurrence next_usage { get; set; }

    }

    public class spherical_surface
    {
        public string name { get; set; }

        public axis2_placement_3d position { get; set; }

        public double radius { get; set; }

    }

    public class start_request
    {
        public versioned_action_request assigned_action_request { get; set; }
        public List<start_request_item___SELECT> items { get; set; }

    }

    public class start_work
    {
        public action assigned_action { get; set; }
        public List<work_item___SELECT> items { get; set; }

    }

    public class supplied_part_relationship
    {
        public string id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public product_definition relating_product_definition { get; set; }

        public product_definition related_product_definition { get; set; }

    }

    public class surface
    {
        public surface___SUPERTYPE name { get; set; }

    }

    public class surface_curve
    {
        public surface_curve___SUPERTYPE name { get; set; }

        public curve curve_3d { get; set; }

        public pcurve_or_surface___SELECT associated_geometry { get; set; }

        public preferred_surface_curve_representation___ENUM master_representation { get; set; }

    }

    public class surface_of_linear_extrusion
    {
        public string name { get; set; }

        public curve swept_curve { get; set; }

        public vector extrusion_axis { get; set; }

    }

    public class surface_of_revolution
    {
        public string name { get; set; }

        public curve swept_curve { get; set; }

        public axis1_placement axis_position { get; set; }

    }

    public class surface_patch
    {
        public bounded_surface parent_surface { get; set; }

        public transition_code___ENUM u_transition { get; set; }

        public transition_code___ENUM v_transition { get; set; }

        public bool u_sense { get; set; }

        public bool v_sense { get; set; }

    }

    public class surface_replica
    {
        public string name { get; set; }

        public surface parent_surface { get; set; }

        public cartesian_transformation_operator_3d transformation { get; set; }

    }

    public class swept_surface
    {
        public swept_surface___SUPERTYPE name { get; set; }

        public curve swept_curve { get; set; }

    }

    public class topological_representation_item
    {
        public topological_representation_item___SUPERTYPE name { get; set; }

    }

    public class toroidal_surface
    {
        public string name { get; set; }

        public axis2_placement_3d position { get; set; }

        public double major_radius { get; set; }

        public double minor_radius { get; set; }

    }

    public class trimmed_curve
    {
        public string name { get; set; }

        public curve basis_curve { get; set; }
        public List<trimming_select___SELECT> trim_1 { get; set; }
        public List<trimming_select___SELECT> trim_2 { get; set; }

        public bool sense_agreement { get; set; }

        public trimming_preference___ENUM master_representation { get; set; }

    }

    public class uncertainty_measure_with_unit
    {
        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

        public string name { get; set; }

        public string description { get; set; }

    }

    public class uniform_curve
    {
        public string name { get; set; }

        public int degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_curve_form___ENUM curve_form { get; set; }

        public bool closed_curve { get; set; }

        public bool self_intersect { get; set; }

    }

    public class uniform_surface
    {
        public string name { get; set; }

        public int u_degree { get; set; }

        public int v_degree { get; set; }
        public List<cartesian_point> control_points_list { get; set; }

        public b_spline_surface_form___ENUM surface_form { get; set; }

        public bool u_closed { get; set; }

        public bool v_closed { get; set; }

        public bool self_intersect { get; set; }

    }

    public class vector
    {
        public string name { get; set; }

        public direction orientation { get; set; }

        public double magnitude { get; set; }

    }

    public class versioned_action_request
    {
        public string id { get; set; }

        public string version { get; set; }

        public string purpose { get; set; }

        public string description { get; set; }

    }

    public class vertex
    {
        public string name { get; set; }

    }

    public class vertex_loop
    {
        public string name { get; set; }

        public vertex loop_vertex { get; set; }

    }

    public class vertex_point
    {
        public string name { get; set; }

        public point vertex_geometry { get; set; }

    }

    public class vertex_shell
    {
        public string name { get; set; }

        public vertex_loop vertex_shell_extent { get; set; }

    }

    public class volume_measure_with_unit
    {
        public measure_value___SELECT value_component { get; set; }

        public unit___SELECT unit_component { get; set; }

    }

    public class volume_unit
    {
        public dimensional_exponents dimensions { get; set; }

    }

}
